/*
 * Gives the tests of the map built under the Title scene a shared way to start, move and look
 * things up, and tests the map's floors, tokens, river and stage rows. Run starts a fresh save
 * with tutorialNumbers 4 written first, shows the title and by default presses Start. The lookups
 * read the live scene through Engine.ActiveObjects and GameObject.Find, and Field reads private
 * fields by reflection. Some tests run again in a loop when a random draw gives a case they cannot
 * check; others load prefabs from Resources and place them directly to test one object's rules.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using EvvaRio;

// A run on the Title scene's map (stage row 1 of the mode: coins, item, instant item, chest, rock, river with lotus, then enemies).
public abstract class MapFixture : HostFixture
{
	// A fresh save (tutorials done), the title shown; Start pressed unless told otherwise.
	protected Shell Run(bool start = true, params (string key, int value)[] saved)
	{
		// Values are written in order, so a caller's own tutorialNumbers, coming later, overwrites
		// the 4.
		Start(saved.Prepend(("tutorialNumbers", 4)).ToArray());
		sh.Run("show");
		if (start) sh.Run("press Start");
		return sh;
	}

	// From the start beside the coins, item and instant item and past the rock onto the lotus (lane 6), when no log comes.
	protected void OntoTheLotus()
	{
		Do("swipe right", "tap", "tap", "tap", "tap", "tap", "swipe left");
		// The lotus is at x 0; without this wait, a log passing within 1.2 could be what the hop
		// lands on.
		NoLogNear(0);
		Do("tap");
	}

	/// <summary>
	/// Joins the output of each command in order, so one Contains can find text printed by any of
	/// them.
	/// </summary>
	protected string Do(params string[] commands) { return string.Concat(commands.Select(c => sh.Run(c))); }
	protected static GameCharacter Me() { return GameObject.Find("Player").GetComponent<GameCharacter>(); }
	protected static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
	/// <summary>
	/// GetField gives null for a missing name, and GetValue on that null throws.
	/// </summary>
	protected static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }
	/// <summary>
	/// First throws on a transform with no children.
	/// </summary>
	protected static string Child(Transform t) { return t.Cast<Transform>().First().name; }

	// Frames pass until the lotus lane's logs are clear of x (the player's box and a log's miss by 0.9).
	protected static void NoLogNear(float x)
	{
		// At most 900 frames; logs named Scaffolding on lane z 6 with a centre within 1.2 of x
		// hold the loop. If none move off, the loop just ends.
		for (int i = 0; i < 900 && Placed<Scaffolding>().Any(s => s.name == "Scaffolding" && Mathf.Abs(s.transform.position.z - 6) < 0.1f && Mathf.Abs(s.transform.position.x - x) < 1.2f); i++) Engine.Step(Shell.Frame);
	}

	protected static List<T> Placed<T>() where T : Component
	{
		// Only active objects count, each giving its first component of type T, if it has one.
		return Engine.ActiveObjects().Select(g => g.GetComponent<T>()).Where(c => c != null).ToList();
	}
}

public class MapTests : MapFixture
{
	[Fact]
	public void ACoinAddsItsValueTimesTheInstantItemRateToTheHudAndTheSave()
	{
		Run();
		// The coin at (0,0,1) is the one the first tap takes.
		int price = Field<int>(Placed<CoinController>().Find(c => c.transform.position == new Vector3(0, 0, 1)), "coinPrice");
		Me().SetItemStatus(InstantItem.GetInstantItemList().Find(i => i.CoinRate == 2));
		// The CoinRate-2 item doubles the take: a coin worth 5 shows 10 on the HUD and, after
		// eight more seconds, Coin=10 in the save.
		Assert.Contains("+ CoinText: " + 2 * price, Do("tap", "wait 2"));
		Do("wait 8");
		Assert.Contains("Coin=" + 2 * price + "\n", sh.Run("prefs"));
	}

	[Fact]
	public void AFieldItemTakenIsInTheResultsAndTheSave()
	{
		Item item;
		int tries = 0;
		do
		{
			Run();
			// A draw may put no field item down; item then stays null and the loop runs again, at
			// most 50 times.
			ItemObjectController field = Placed<ItemObjectController>().FirstOrDefault();
			item = field == null ? null : Field<Item>(field, "thisObject");
		} while ((item == null || item.ID == 2101) && ++tries < 50);	// drawn again when the draw was nothing or a key
		string result = Do("tap", "tap", "wait 8");
		Assert.Contains("<" + item.ModelName + ">", result);
		Assert.Contains("AcquisitionItem1=" + item.ID + "\n", sh.Run("prefs"));
	}

	[Fact]
	public void AKeyOpensTheChestWithoutOneItRefuses()
	{
		// Two cells right, then four forward, end at (2,0,3), the cell in front of the chest at
		// (2,0,4).
		string[] toChest = { "swipe right", "swipe right", "tap", "tap", "tap", "tap" };
		Run();
		Do(toChest);
		Do("wait 1.5");
		// With no key the hop toward the chest is refused: the player stays in front, the chest
		// stays shut and the key emotion shows.
		Assert.Equal(new Vector3(2, 0, 3), At("Player"));
		Assert.False(Placed<ChestController>()[0].GetIsOpen());
		Assert.NotNull(GameObject.Find("KeyEmotion(Clone)"));

		// Slot 1 holds one key (2101); opening the chest uses it, so the key count shows 0.
		Run(true, ("ItemCount", 2), ("AcquisitionItem0", 101), ("AcquisitionNumer0", 1), ("AcquisitionItem1", 2101), ("AcquisitionNumer1", 1));
		Assert.Contains("+ KeyText: 0", Do(toChest));
		Do("wait 1.5");
		Assert.True(Placed<ChestController>()[0].GetIsOpen());
		// Once the chest is open, the next hop moves onto its cell.
		Do("tap");
		Assert.Equal(new Vector3(2, 0, 4), At("Player"));
		Assert.Contains("<Apple>", Do("wait 8"));
		string prefs = sh.Run("prefs");
		// The chest's Apple goes into the next slot, 2, as item 1001.
		Assert.Contains("AcquisitionItem2=1001\n", prefs);
		Assert.Contains("OpenChestCount=1\n", prefs);
	}

	[Fact]
	public void AnInstantItemStartsItsTimedEffectAndIcon()
	{
		InstantItem item;
		int tries = 0;
		do
		{
			Run();
			item = Field<InstantItem>(Placed<InstantItemController>()[0], "data");
		} while (item.IsBackDeadLine && ++tries < 50);	// drawn again: the wall's push-back ends its effect at once
		// The icon row is found by the item's IconNum; the three taps take the item at (0,0,3).
		string icon = ItemSkillIcon.GetItemSkillIconList().Find(i => i.ID == item.IconNum).Icon;
		Assert.Contains("<" + icon + ">", Do("tap", "tap", "tap"));
		Assert.Equal(icon, GameObject.Find("InstantItem(Clone)").GetComponentInChildren<SpriteRenderer>().sprite.name);
		Assert.Equal(item.Name, Me().GetItemStatus().Name);
		// After the item's EffectTime the status name is empty again.
		Do("wait " + item.EffectTime);
		Assert.True(string.IsNullOrEmpty(Me().GetItemStatus().Name));
	}

	[Fact]
	public void ALotusHoldsThePlayerAndWaterDrowns()
	{
		Run();
		OntoTheLotus();
		Assert.Equal(new Vector3(0, 0, 6), At("Player"));
		Assert.True(Me().GetIsActive());
		// The cell at x 1 is water unless a log is there, so any log is waited away before the
		// swipe.
		NoLogNear(1);
		Do("swipe right");
		Assert.False(Me().GetIsActive());
		Assert.Contains("DieTypeRiver=1\n", sh.Run("prefs"));
	}

	[Fact]
	public void ALogCarriesThePlayerUntilItIsSweptOffTheEdge()
	{
		Run();
		// Three cells left and five forward leave the player on lane 5, just before the river on
		// lane 6.
		Do("swipe left", "swipe left", "swipe left", "tap", "tap", "tap", "tap", "tap");
		// Frames pass until a log on lane 6 is within 0.3 of x -3, under the player, so the next
		// hop lands on it.
		for (int i = 0; i < 900 && !Placed<Scaffolding>().Any(s => s.name == "Scaffolding" && Mathf.Abs(s.transform.position.z - 6) < 0.1f && Mathf.Abs(s.transform.position.x + 3) < 0.3f); i++) Engine.Step(Shell.Frame);
		Do("tap");
		float x = At("Player").x;
		Do("wait 0.5");
		Assert.True(Me().GetIsActive());
		// While carried, the player's x changes and it stays alive; four more seconds take it over
		// the edge.
		Assert.NotEqual(x, At("Player").x);
		Do("wait 4");
		Assert.Contains("DieTypeFlowed=1\n", sh.Run("prefs"));

		// A river whose speeds all lie within the criterion of the last one takes one of them still.
		GameObject river = (GameObject)Resources.Load(Common.floorsPath + "River");
		// Set on the loaded prefab, so the copy made next carries the value.
		river.GetComponentInChildren<DriftwoodSpanw>().critetiaDifference = 2;
		GameObject again = (GameObject)Object.Instantiate(river, new Vector3(0, 0, 40), Quaternion.identity);
		// A tenth of a second lets the copy's spawner put a log out.
		Do("wait 0.1");
		Assert.NotEmpty(again.GetComponentsInChildren<Driftwood>());
	}

	[Fact]
	public void AnObstacleSendsTheHopBack()
	{
		Run();
		// One cell left and five forward: the fifth hop meets the obstacle and is sent back, so
		// the player ends on z 4 and the score counts four.
		Do("swipe left", "tap", "tap", "tap", "tap", "tap");
		Assert.Equal(new Vector3(-1, 0, 4), At("Player"));
		Assert.Equal(4, GameObject.Find("GameController").GetComponent<GameContoroller>().GetScore());
	}

	[Fact]
	public void FloorObjectsPlaceFieldTypesAndTokensInTheirCells()
	{
		// Without Start the map is read as first built.
		Run(false);
		string[] floors = Lanes().Take(7).ToArray();
		Assert.Equal(new[] { "Grass", "Grass", "Grass", "Grass", "Grass", "Road", "River" }, floors);
		Vector3[] coins = Placed<CoinController>().Select(c => c.transform.position).ToArray();
		// Only coins before z 25 are checked.
		Assert.Equal(new[] { new Vector3(0, 0, 1), new Vector3(1, 0, 1) }, coins.Where(p => p.z < 25));
		Assert.Equal(new Vector3(0, 0, 3), Placed<InstantItemController>()[0].transform.position);	// "in" is not "i"
		Assert.Equal(new Vector3(2, 0, 4), Placed<ChestController>()[0].transform.position);
		// The obstacle's first child is its rock model.
		Assert.Equal("Rock(Clone)", Child(Placed<ObstacleController>()[0].transform));
		Assert.Equal(new Vector3(0, 0, 6), GameObject.Find("Lotus(Clone)").transform.position);
		// The enemies stand on lanes 9, 12, 15, 18 and 21, three apart.
		Assert.Equal(new Vector3(-12, 0, 9), At("LineMagician(Clone)"));
		Assert.Equal(new Vector3(-12, 0, 12), At("Bowman(Clone)"));
		Assert.Equal(new Vector3(-3, 0, 15), At("RangeMagician(Clone)"));
		Assert.Equal(new Vector3(1, 0, 18), At("Swordsman(Clone)"));
		Assert.Equal(new Vector3(7, 0, 21), At("HomingMagician(Clone)"));
	}

	// The field types of the lanes built, front to back, as the stage rows' FloorObjects spell them.
	static IEnumerable<string> Lanes()
	{
		// Each lane's first child is its floor model; dropping "(Clone)" leaves the field type
		// name.
		return GameObject.Find("Floors").transform.Cast<Transform>().Select(l => Child(l).Replace("(Clone)", ""));
	}

	[Fact]
	public void StageRowsAreUsedFromTheirOpenLaneUntilTheirExclusion()
	{
		Run(false);
		// Raised so that the map is built further and covers more stage rows; the short wait lets
		// the building happen.
		GameObject.Find("Floors").GetComponent<CreateMap>().createDistance = 120;
		sh.Run("wait 0.1");
		// Each lane's field type ID, joined front to back, forms one string that the rows'
		// spellings are matched against.
		string lanes = string.Concat(Lanes().Select(n => FiledType.GetFiledTypeList().Find(f => f.Name == n).ID));
		List<Stage> rows = Stage.GatStageList(Player.GetPlayer().GetGameMode());
		// A row's spelling joins the part before ':' of each '/'-separated entry: "1:a/1/3:b"
		// spells "113". ToDictionary throws if two rows spell the same.
		Dictionary<string, int> spelled = rows.ToDictionary(r => string.Concat(r.FloorObjects.Split('/').Select(l => l.Split(':')[0])), r => r.ID);
		List<(int row, int lane)> used = new List<(int, int)>();
		for (int at = 0; at < lanes.Length;)
		{
			// Single needs exactly one spelling to start at this lane; none, or two that both
			// match, fails the test.
			string row = spelled.Keys.Single(k => lanes.Substring(at).StartsWith(k));
			used.Add((spelled[row], at));
			at += row.Length;
		}
		Assert.Equal((1, 0), used[0]);
		foreach ((int row, int lane) in used.Skip(1))
		{
			Stage s = rows.Find(r => r.ID == row);
			// A later row must start at or after its Open lane and before its Exclusion lane,
			// where 0 means that no lane excludes it.
			Assert.True(s.Open <= lane && (s.Exclusion == 0 || lane < s.Exclusion));
		}
	}

	[Fact]
	public void ACoinIsWorthTwoToTenWithItsModelAndPaysOnce()
	{
		Run(false);
		GameObject prefab = (GameObject)Resources.Load(Common.obstaclePath + "Coin");
		for (int seed = 0; seed < 12; seed++)
		{
			// A new seed before each coin varies the drawn value.
			Player.GetPlayer().SetRiverSeed(seed);
			CoinController coin = ((GameObject)Object.Instantiate(prefab, new Vector3(5, 0, 0), Quaternion.identity)).GetComponent<CoinController>();
			sh.Run("wait 0.1");
			int value = coin.GetCoin();
			Assert.InRange(value, 2, Common.maxCoinPrice);
			// The model follows the value: up to copperRange copper, up to silverRange silver,
			// above that gold.
			Assert.Equal(value <= coin.copperRange ? "Coin_Copper(Clone)" : value <= coin.silverRange ? "Coin_Silver(Clone)" : "Coin_Gold(Clone)", Child(coin.transform));
			// A second GetCoin gives 0, so a coin pays only once.
			Assert.Equal(0, coin.GetCoin());
		}
	}

	[Fact]
	public void AChestOnlyHoldsItemsWhoseConditionsTheRoadLengthReaches()
	{
		Run();
		GameObject chest = (GameObject)Resources.Load(Common.obstaclePath + "Chest");
		// Ten chests on z 4 and ten on z 25, with x running from -10 to 9.
		List<Vector3> at = Enumerable.Range(0, 20).Select(i => new Vector3(i - 10, 0, i < 10 ? 4 : 25)).ToList();
		FloorBlockLodaer.InstanceAsync(at.Select(p => chest).ToList(), at, GameObject.Find("Floors").transform);
		sh.Run("wait 1");
		// The lane's z is the road length that each held item's Conditions must not pass.
		foreach (ChestController c in Placed<ChestController>()) Assert.True(Field<Item>(c, "itemData").Conditions <= (int)c.transform.position.z);

		// Field items too, with a skill that deletes no rarity; a chest left with no item for its length is not put out.
		GameObject field = (GameObject)Resources.Load(Common.obstaclePath + "ItemObject");
		// Sixty field items, twenty on each of z 2, 3 and 4: i 25 gives x 25 % 20 - 10 = -5 and z
		// 2 + 25 / 20 = 3.
		at = Enumerable.Range(0, 60).Select(i => new Vector3(i % 20 - 10, 0, 2 + i / 20)).ToList();
		FloorBlockLodaer.InstanceAsync(at.Select(p => field).ToList(), at, GameObject.Find("Floors").transform);
		sh.Run("wait 2.5");
		// The ?. lets a field object that holds no item pass.
		Assert.DoesNotContain(Placed<ItemObjectController>(), i => Field<Item>(i, "thisObject")?.Conditions > (int)i.transform.position.z);
		// Set by reflection on the player's GameCharacter, with isOpenSkill marking the skill as
		// opened.
		typeof(GameCharacter).GetField("skill", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Me(), new Skill { DeleteRarity = "1" });
		typeof(GameCharacter).GetField("isOpenSkill", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Me(), true);
		FloorBlockLodaer.InstanceAsync(new List<GameObject> { chest }, new List<Vector3> { new Vector3(-10, 0, 10) }, GameObject.Find("Floors").transform);
		sh.Run("wait 1");
		Assert.DoesNotContain(Placed<ChestController>(), c => c.transform.position == new Vector3(-10, 0, 10));
	}
}
