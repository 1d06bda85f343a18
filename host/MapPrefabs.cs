using System;
using System.Collections.Generic;
using UnityEngine;
using RoadCrossing.Types;
using RoadCrossing_Custom;
using B = Build;

// The map and its enemies: floors, placed objects, obstacles and enemy prefabs under the Resources paths CreateMap and
// the loaders read, and the Title scene's "Floors" object. Lanes are symmetric around x = 0 (a river floor turns 180 degrees).
public static class MapPrefabs
{
	const string Parts = "Prefab/Map/Parts/";	// prefabs only inspector fields hold
	static readonly float Edge = -Common.leftEndPosition + Common.spaceSize;	// the lane's end blocks, outside cell 0

	public static void Register()
	{
		GameObject wood = Engine.RegisterPrefab(Parts + "Wood", Wood);
		foreach (FiledType f in FiledType.GetFiledTypeList())
		{
			string name = f.Name;
			Engine.RegisterPrefab(Common.floorsPath + name, () => Floor(name, wood));
		}
		GameObject[] coins = Array.ConvertAll(new[] { "Copper", "Silver", "Gold" }, c => Part("Coin_" + c));
		Engine.RegisterPrefab(Common.obstaclePath + "Coin", () =>
		{
			CoinController coin = Box<CoinController>("Coin");
			coin.copper = coins[0];
			coin.silver = coins[1];
			coin.gold = coins[2];
			return coin.gameObject;
		});
		Engine.RegisterPrefab(Common.obstaclePath + "ItemObject", () =>
		{
			ItemObjectController item = Box<ItemObjectController>("ItemObject", "Item");
			item.keyEffect = B.Go("KeyEffect", item.gameObject);
			item.effect = B.Go("Effect", item.gameObject);
			return item.gameObject;
		});
		GameObject open = Part("ChestOpen"), shine = Part("ChestItem");
		Engine.RegisterPrefab(Common.obstaclePath + "Chest", () =>
		{
			ChestController chest = Box<ChestController>("Chest", "Chest");
			chest.gameObject.AddComponent<AudioSource>();
			chest.effect = open;
			chest.itemEffect = shine;
			chest.openSE = Prefabs.Clip("se_chest_open", 1f);
			chest.hitSE = Prefabs.Clip("se_chest_hit", 0.3f);
			chest.itemAnima = new AnimationClip { name = "item", length = 1f };
			return chest.gameObject;
		});
		Engine.RegisterPrefab(Common.obstaclePath + "InstantItem", () => Box<InstantItemController>("InstantItem").gameObject);
		Engine.RegisterPrefab(Common.riverPath + "Lotus", () => Box<Scaffolding>("Lotus", "Scaffolding").gameObject);
		Engine.RegisterPrefab(Common.obstaclePath + "Obstacle", () => B.Add<ObstacleController>("Obstacle").gameObject);
		foreach (Obstacle o in Obstacle.GetObstacleList())
		{
			string name = o.Name;
			Engine.RegisterPrefab(Common.obstaclePath + name, () => Block(name).gameObject);
		}

		Dictionary<string, Func<GameObject>> enemies = new Dictionary<string, Func<GameObject>>
		{
			{ "linemagician", LineMagician }, { "rangemagician", RangeMagician }, { "homingmagician", HomingMagician },
			{ "swordsman", Swordsman }, { "bowman", Bowman },
		};
		foreach (Enemy e in Enemy.GetEnemyList()) Engine.RegisterPrefab(Common.enemyPrefabPath + e.ModelName, enemies[e.Name]);
	}

	// The map builder and its loaders (Title scene).
	public static void AddFloors()
	{
		GameObject floors = B.Go("Floors");
		CreateMap map = floors.AddComponent<CreateMap>();
		map.coinIncidence = 100;
		map.createDistance = 15;
		floors.AddComponent<FloorBlockLodaer>();
		floors.AddComponent<ObstacleLoader>();
		floors.AddComponent<LineMagicianLoader>();
		floors.AddComponent<RangeMagicianLoader>();
		floors.AddComponent<HomingMagicianLoader>();
		floors.AddComponent<SwordsmanLoader>();
	}

	static GameObject Part(string name) { return Engine.RegisterPrefab(Parts + name, () => B.Go(name)); }

	// A component on an object with a cell-sized trigger box.
	static T Box<T>(string name, string tag = null) where T : Component
	{
		T c = B.Add<T>(name, null, tag);
		c.gameObject.AddComponent<BoxCollider>();
		return c;
	}

	// A touch function: SendMessage(function, parameter) to the player when it touches the object.
	static RCGBlock Touch(RCGBlock block, string function, float parameter)
	{
		block.touchFunctions = new[] { new TouchFunction { targetTag = "Player", functionName = function, functionParameter = parameter } };
		return block;
	}

	// An obstacle or a lane end: a hop into it goes back.
	static RCGBlock Block(string name, GameObject parent = null)
	{
		BlockController block = B.Add<BlockController>(name, parent);
		block.gameObject.AddComponent<BoxCollider>();
		return Touch(block, "CancelMove", 0.2f);
	}

	// A shot or an attack area that kills with a death type.
	static GameObject Kill(GameObject go, int deathType, float width = 0.8f)
	{
		go.AddComponent<BoxCollider>().size = new Vector3(width, 0.8f, 0.8f);
		Touch(go.AddComponent<RCGBlock>(), "Die", deathType);
		return go;
	}

	static GameObject Floor(string name, GameObject wood)
	{
		GameObject floor = B.Go(name);
		Block("EndLeft", floor).transform.localPosition = new Vector3(-Edge, 0, 0);
		Block("EndRight", floor).transform.localPosition = new Vector3(Edge, 0, 0);
		if (name != "River") return floor;
		floor.AddComponent<River>();
		floor.AddComponent<BoxCollider>().size = new Vector3(2 * Edge, 1, 1);
		DriftwoodSpanw spawn = B.Add<DriftwoodSpanw>("DriftwoodSpawn", floor);
		spawn.transform.localPosition = new Vector3(-Edge, 0, 0);
		spawn.wood = wood;
		spawn.scroll = B.Add<RiverScroll>("Water", floor);
		spawn.scroll.gameObject.AddComponent<Renderer>();
		return floor;
	}

	// A log: its child is the foothold the player stands on (GameCharacter reads the parent's name).
	static GameObject Wood()
	{
		GameObject wood = B.Add<Driftwood>("Wood").gameObject;
		Box<Scaffolding>("Scaffolding", "Scaffolding").transform.SetParent(wood.transform, false);
		return wood;
	}

	// Enemies: the wind drags and kills (wind), the range magician's spots strike (thunder), the homing shot burns (flame),
	// the swordsman slashes its neighbouring cells (slash), the bowman's arrows (arrow).
	static GameObject LineMagician()
	{
		LineMagician m = B.Add<LineMagician>("LineMagician");
		m.magic = Engine.RegisterPrefab(Parts + "LineMagic", () => Kill(B.Add<LineMagic>("LineMagic").gameObject, Common.deadTypeWind));
		m.attackEffect = Part("Wind");
		return m.gameObject;
	}

	static GameObject Bowman()
	{
		Bowman b = B.Add<Bowman>("Bowman");
		b.arrow = Engine.RegisterPrefab(Parts + "Arrow", () =>
		{
			GameObject arrow = Kill(B.Add<AttackObjectController>("Arrow").gameObject, Common.deadTypeArrow);
			arrow.AddComponent<Animation>().clip = new AnimationClip { name = "fly", length = 0.5f };
			return arrow;
		});
		b.attackEffect = Part("ArrowTrail");
		return b.gameObject;
	}

	static GameObject HomingMagician()
	{
		HomingMagician m = B.Add<HomingMagician>("HomingMagician");
		m.magic = Engine.RegisterPrefab(Parts + "HomingMagic", () =>
		{
			GameObject shot = Kill(B.Add<HomingMagic>("HomingMagic").gameObject, Common.deadTypeMagicFlame);
			shot.AddComponent<AudioSource>();
			return shot;
		});
		m.attackEffect = Part("Fire");
		m.attackEffect02 = Part("FireTail");
		return m.gameObject;
	}

	static GameObject RangeMagician()
	{
		RangeMagician m = B.Add<RangeMagician>("RangeMagician");
		m.effect = Part("Thunder");
		m.square = Part("MagicSquare");
		m.attackSE = Prefabs.Clip("se_thunder", 0.5f);
		GameObject strike = Engine.RegisterPrefab(Parts + "ThunderArea", () => Kill(B.Go("ThunderArea"), Common.deadTypeMagicThunder));
		for (int i = 1; i <= 3; i++)
		{
			Magic spot = B.Add<Magic>("Spot" + i, m.gameObject);
			spot.transform.localPosition = new Vector3(i * Common.spaceSize, 0, 0);
			spot.gameObject.AddComponent<AudioSource>();
			spot.decision = strike;
		}
		return m.gameObject;
	}

	static GameObject Swordsman()
	{
		Swordsman s = B.Add<Swordsman>("Swordsman");
		s.attackArea = Kill(B.Go("Slash", s.gameObject), Common.deadTypeSlash, 3 * Common.spaceSize);
		return s.gameObject;
	}
}
