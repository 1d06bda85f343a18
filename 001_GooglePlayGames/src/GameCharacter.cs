/*
 * Drives the player character during a run. Start caches the controller, swipe threshold, markers
 * and skill; then Update turns a mouse press and release into one of four grid jumps through Move,
 * eases the transform toward targetPosition each frame, and snaps it sideways on landing unless
 * contactCounter is positive. Trigger callbacks collect coins and items, aim a jump onto
 * scaffolding, and block movement near MoveLimits. Die picks an outcome by death type, and for
 * attack types it lets an instant item and then the skill absorb the hit before ending the game.
 * Item effect time is counted down in Update and the item is cleared when the time runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using EvvaRio;

public class GameCharacter : CharacterBase {
	/// <summary>
	/// Distance of one jump along x or z, set from Common.spaceSize in Start.
	/// </summary>
	private float jumpLength;
	private bool canMove = true;
	/// <summary>
	/// Animator parameter hashes, filled in Start, for the slash, magic and generic down states
	/// that Die switches on.
	/// </summary>
	private int downSlashKey;
	private int downMagicKey;
	private int downKey;
	/// <summary>
	/// Gates input, movement, pickups and Die; it is set from outside through SetIsActive and
	/// cleared when a death is not absorbed.
	/// </summary>
	private bool isActive;
	/// <summary>
	/// Kept at zero or more by SubContactCounter; while it is positive, the landing snap is skipped
	/// and entering a MoveLimits trigger stops movement.
	/// </summary>
	private int contactCounter;
	/// <summary>
	/// Parent of the scaffolding last stood on, set in OnTriggerStay and destroyed on a flowed
	/// death.
	/// </summary>
	private GameObject wood;
	/// <summary>
	/// Allows only one retarget onto scaffolding per jump; it is set true again when OnTriggerStay
	/// settles the character on the piece.
	/// </summary>
	private bool canFitWoodPos = true;

	public GameObject dieEffectRiver;
	public GameObject dieEffectMagicThunder;
	public GameObject dieEffectMagicFlame;
	public GameObject dieEffectArrow;
	public GameObject dieEffectSlash;
	public GameObject dieEffectCommon;
	public GameObject addCoinEffect;
	public GameObject addItemEffect;
	public GameObject addCoinCount;
	public GameObject targetIcon;
	public GameObject keyEmotion;
	public GameObject instantItemGetEffects;
	public GameObject impatientEffect;
	public AudioClip dieRiverSE;
	
	private GameObject targetMarker;
	private GameObject keyMarker;
	private CoinNumberController coinNumber;

	/// <summary>
	/// Divisor of Screen.width that gives the minimum drag distance counted as a swipe.
	/// </summary>
	private float JudgmentCriteria;
	/// <summary>
	/// Seconds the target marker stays visible; SetTargetTime adds to it and Update counts it down.
	/// </summary>
	private float targetTime;
	private bool isDie;
	private float countTime;
	private int deliveryCoin;
	private int deathTypeID;
	/// <summary>
	/// Set by flame, thunder and dead line deaths so that OnTriggerStay destroys the wood under the
	/// character.
	/// </summary>
	private bool canDeleteWood;
	/// <summary>
	/// True from aiming at scaffolding until landing on it; while true, CancelMove does nothing.
	/// </summary>
	private bool canPenetration;
	private bool isHitLineMagi;
	/// <summary>
	/// Set on each release so that Update plays the jump sound after sePlayDelayTime.
	/// </summary>
	private bool canCountDelayTime;
	
	/// <summary>
	/// Default instances, so Die and Update can read their fields before Start or an item pickup
	/// assigns real ones.
	/// </summary>
	private Skill skill = new Skill();
	private InstantItem itemStatus = new InstantItem();
	private Transform lineMagi;
	private float sePlayTimeCount;
	/// <summary>
	/// Coin text ticks still to run; Update performs one every coinEffectIntervalTime seconds.
	/// </summary>
	private int coinEffectCount;

	private float coinEffectTime;
	/// <summary>
	/// Attacks the skill has absorbed; it is never reset here, so skill.TriggerCount limits the
	/// whole life of this object.
	/// </summary>
	private int skillTriggerCount;
	private bool isOpenSkill;
	private GameContoroller gc;

	InstantItemSkillEffects instantEffects;
	private bool isGetedInstantItem;
	private float itemTimeCount;
	/// <summary>
	/// Attacks absorbed by the current item; reset when an item is set or when it expires.
	/// </summary>
	private int itemTriggerCount;

	/// <summary>
	/// Lets DropDownRiver run its effects only once.
	/// </summary>
	private bool isDropDownRiver;



	// Use this for initialization
	protected override void Start () {
		base.Start ();
		gameController = GameObject.FindGameObjectWithTag ("GameController");
		jumpLength = Common.spaceSize;
		// Tablets and phones use different divisors; if the divisor were 10 on a screen 1080 wide,
		// a drag would have to exceed 108 pixels on either axis to count as a swipe.
		JudgmentCriteria = Player.GetPlayer ().GetIsTablet () ?
			Common.tabletFlick : Common.smartFlick;
		coinNumber = GameObject.Find ("CoinText").GetComponent<CoinNumberController> ();
		downSlashKey = Animator.StringToHash("Down");
		downMagicKey = Animator.StringToHash("Down_2");
		downKey = Animator.StringToHash ("Down_3");
		// Both markers are children of the character and stay hidden until targetTime or
		// NotHaveKey shows them.
		targetMarker = Instantiate (targetIcon);
		targetMarker.transform.SetParent(transform, false);
		targetMarker.SetActive(false);
		keyMarker = Instantiate (keyEmotion);
		keyMarker.transform.SetParent(transform, false);
		keyMarker.SetActive (false);
		isOpenSkill = Player.GetPlayer ().GetSkillOpenCharacter ().Contains (Player.GetPlayer ().GetCharacterID ());
		// The skill applies only if this character's skill is unlocked and the mode is standard;
		// otherwise a new Skill is used.
		skill = (isOpenSkill && Player.GetPlayer().GetGameMode() == Common.gameModeStanderd) ? Skill.GetSkill (Item.GetItem (Player.GetPlayer ().GetCharacterID ()).SkillID) : new Skill ();
		gc = gameController.GetComponent<GameContoroller> ();
		instantEffects = gameObject.GetComponentInChildren<InstantItemSkillEffects> ();
		// Classic mode removes all item and skill effects.
		if(Player.GetPlayer().GetGameMode() == Common.gameModeClassic){
			instantEffects.DestroyAllEffects();
		}
	}
		
	void Update () {
		//ジャンプした場所から動かないように設定
		if (moveLimits) {
			// Only z follows the character; x and y stay zero, so the limits track forward
			// progress but stay centred.
			Vector3 moveLimitPos = new Vector3 ();
			moveLimitPos.z = thisTransform.position.z;
			moveLimits.position = moveLimitPos;
		}
		//マウスクリックした現在座標の取得
		if (Input.GetMouseButtonDown (0)) {
			// The press position is stored even while inactive, so a drag that starts before
			// activation is still measured on release.
			touchBeginPos = Input.mousePosition;
		}
		if (isActive) {
			// The skill icon is set once, in standard mode, for an unlocked skill.
			if (Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd && isOpenSkill && !instantEffects.GetIsSetSkillIcon ()) {
				instantEffects.SetSkillIcon (skill.IconNum);
			}

			//移動間隔時間の経過
			if (moveDelay > 0) {
				moveDelay -= Time.deltaTime;
			}
			//コインの加算エフェクト実行
			if (coinEffectCount > 0) {
				coinEffectTime += Time.deltaTime;
				// One tick per interval: the coin text is refreshed and a coin effect is spawned
				// until coinEffectCount reaches zero.
				if (coinEffectTime >= coinEffectIntervalTime) {
					if (coinNumber == null) {
						coinNumber = GameObject.Find ("CoinText").GetComponent<CoinNumberController> ();
					}
					coinNumber.SetCoinText ();
					coinEffectTime = 0;
					coinEffectCount--;
					GameObject effect = Instantiate (addCoinEffect);
					effect.transform.SetParent (transform, false);
				}
			}
			//ターゲット表示の時間計測
			if (targetMarker != null) {
				if (targetTime > 0) {
					targetTime -= Time.deltaTime;
					targetMarker.SetActive (true);
				} else {
					targetMarker.SetActive (false);
				}
			}

			// Input is read only when idle, past the move delay and not paused by timeScale 0. The
			// else branch also runs during moveDelay, so after CancelMove it keeps easing back to
			// previousPosition.
			if (!isMoving && moveDelay <= 0 && Time.timeScale > 0) {
				//マウスクリックしている場合の移動処理
				if (Input.GetMouseButtonUp (0)) {
					touchEndPos = Input.mousePosition;
					canCountDelayTime = true;
					// The slip is the press position minus the release position, so dragging down
					// gives positive y and leads to backward. For example, press (500,800) and
					// release (500,600) give slip (0,200); with a threshold of 108, |y| exceeds
					// |x| and y > 0, so the jump is backward. A short drag or a tap jumps forward.
					Vector2 slip = new Vector2 (touchBeginPos.x - touchEndPos.x, touchBeginPos.y - touchEndPos.y);
					if(System.Math.Abs(slip.y) > Screen.width / JudgmentCriteria 
					    || System.Math.Abs(slip.x) > Screen.width / JudgmentCriteria){
						if(System.Math.Abs(slip.x) < System.Math.Abs(slip.y)){
							if (slip.y > 0) {
								Move ("backward");
							} else {
								Move ("forward");
							}
						}else{
							if (slip.x < 0) {
								Move ("right");
							} else {
								Move ("left");
							}
						}
					}else{
						Move ("forward");
					}
				}
			} else {
				if (thisTransform.position != targetPosition) {
					// MoveTowards never overshoots, so the position eventually equals
					// targetPosition and the landing branch runs.
					thisTransform.position = Vector3.MoveTowards (transform.position, targetPosition, Time.deltaTime * speed);
				} else {
					isMoving = false;
					anima.SetBool (jumpKey, false);
					//足場に着地時に左右どちらかに寄るように調整
					float difPos = Math.Abs(thisTransform.position.x % Common.spaceSize);
					float side = Math.Sign(thisTransform.position.x);	//	負の位置では寄せる向きが逆
					if (contactCounter <= 0) {
						if (difPos >= Common.spaceSize / 2) {
							thisTransform.position += new Vector3 ((Common.spaceSize - difPos) * side, 0.0f, 0.0f);
						} else if (0 < difPos && difPos < Common.spaceSize / 2) {
							thisTransform.position -= new Vector3 (difPos * side, 0.0f, 0.0f);
						}
					}
				}
			}
			// The skill becomes usable once the score reaches skill.CoinRateConditions; the check
			// repeats each frame until it passes and then stops.
			if (!instantEffects.GetCanUseSkill ()) {
				instantEffects.SetCanUseSkill ((gc.GetScore () >= skill.CoinRateConditions));
			}
		}

		//使う測を打たれた際のキャラクターの動き
		if (isHitLineMagi) {
			transform.position = new Vector3 (lineMagi.position.x, transform.position.y, transform.position.z);
		}
		//移動SEを鳴らす時間の遅廷
		if (canCountDelayTime && canMove) {
			sePlayTimeCount += Time.deltaTime;
			if (sePlayTimeCount >= sePlayDelayTime) {
				sePlayTimeCount = 0.0f;
				canCountDelayTime = false;
				audioSouce.volume = Player.GetPlayer ().GetSoundVolume ();
				audioSouce.clip = junpSE;
				audioSouce.Play ();
			}
		}

		//アイテム効果の残り時間チェック
		if (isGetedInstantItem && itemStatus.EffectTime != Common.notCountItemTime) {
			if (itemStatus.EffectTime > itemTimeCount && !gc.GetIsPause ()) {
				itemTimeCount += Time.deltaTime;
				instantEffects.CheackFlashingTime (itemTimeCount);
			} else if (itemStatus.EffectTime <= itemTimeCount) {
				itemTimeCount = 0;
				itemTriggerCount = 0;
				instantEffects.DestroyStartEffects ();
				itemStatus = new InstantItem ();
				isGetedInstantItem = false;
			}
		}
	}
		
	//足場移動の処理
	public override void Move (string moveDirection){
		// A jump starts only from rest, after the delay, and while movement is allowed; isMoving
		// stays true until Update lands the character.
		if (!isMoving && moveDelay <= 0 && canMove) {
			isMoving = true;
			anima.SetBool (jumpKey, true);
			// The direction is matched case-insensitively. Each case turns the model (yaw 0, 180,
			// 90 or -90), sets targetPosition one jumpLength away, and stores previousPosition for
			// CancelMove.
			switch (moveDirection.ToLower ()) {
			case "forward":
				thisTransform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
				targetPosition = this.thisTransform.position + new Vector3 (0.0f, 0.0f, jumpLength);
				// Rounding keeps the target on whole units; from (2.03, 0, 5.98) with a jumpLength
				// of 1, forward gives (2, 0, 7).
				targetPosition.x = Mathf.Round (targetPosition.x);
				targetPosition.z = Mathf.Round (targetPosition.z);
				previousPosition = thisTransform.position;
				break;
			case "backward":
				thisTransform.eulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);
				targetPosition = this.thisTransform.position + new Vector3 (0.0f, 0.0f, -jumpLength);
				targetPosition.x = Mathf.Round (targetPosition.x);
				targetPosition.z = Mathf.Round (targetPosition.z);
				previousPosition = thisTransform.position;
				break;
			case "right":
				thisTransform.eulerAngles = new Vector3 (0.0f, 90.0f, 0.0f);
				previousPosition = thisTransform.position;
				targetPosition.x = Mathf.Round (targetPosition.x);
				targetPosition.z = Mathf.Round (targetPosition.z);
				targetPosition = thisTransform.position + new Vector3 (jumpLength, 0.0f, 0.0f);
				break;
			case "left":
				thisTransform.eulerAngles = new Vector3 (0.0f, -90.0f, 0.0f);
				previousPosition = thisTransform.position;
				targetPosition.x = Mathf.Round (targetPosition.x);
				targetPosition.z = Mathf.Round (targetPosition.z);
				targetPosition = thisTransform.position + new Vector3 (-jumpLength, 0.0f, 0.0f);
				break;
			default:
				thisTransform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
				targetPosition = this.thisTransform.position + new Vector3 (0.0f, 0.0f, jumpLength);
				targetPosition.Normalize ();
				previousPosition = thisTransform.position;
				break;
			}

			// When a legacy Animation component and clip exist, the clip restarts at the move
			// speed.
			if (GetComponent<Animation> () && animationMove) {
				GetComponent<Animation> ().Stop ();
				GetComponent<Animation> ().Play (animationMove.name);
				GetComponent<Animation> () [animationMove.name].speed = speed;
			}
		}
	}

	//死亡処理
	public override void Die(int deathType){
		if (isActive) {
			if (!isDie) {
				deathTypeID = deathType;
				// Without a character model the death type is recorded but nothing else happens.
				if (character == null) {
					return;
				}
				GameObject deathEffect;
				GameObject effectCenter = character.transform.FindChild ("Root").FindChild ("CenterRoot").gameObject;
				bool isUseSkill = false;
				bool isUseItem = false;
				// The markers are hidden even when the hit is absorbed.
				targetMarker.SetActive (false);
				keyMarker.SetActive (false);
				switch (deathType) {
				case Common.deadTypeFall:
					isActive = false;
					anima.SetBool (jumpKey, false);
					anima.SetBool (downKey, true);

					gameController.SendMessage ("GameEnd");
					isDie = true;
					break;
				case Common.deadTypeRiver:
					// River contact counts only when the character is not mid-jump.
					if (!isMoving) {
						Player.GetPlayer ().SetDieTypeRiver (Player.GetPlayer ().GetDieTypeRiver () + 1);
						isActive = false;
						audioSouce.clip = dieRiverSE;
						audioSouce.Play ();
						anima.SetBool (jumpKey, false);
						// Destroys every child, including the markers and effects, before the
						// splash.
						foreach (Transform child in gameObject.transform) {
							Destroy (child.gameObject);
						}
						deathEffect = Instantiate (dieEffectRiver);
						deathEffect.transform.SetParent(transform, false);
						deathEffect.transform.position = transform.position;
						gameController.SendMessage ("GameEnd");
						isDie = true;
					}
					break;
				// An item with a TriggerCount of 2 absorbs the first two flame hits; after that
				// the skill's own count is used, and then the character dies.
				case Common.deadTypeMagicFlame:
					if (itemStatus.DisableAttack == Common.uselessTypeFlame && itemTriggerCount < itemStatus.TriggerCount 
						&& Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd) {
						itemTriggerCount++;
						isUseItem = true;
					} else if (skill.DisableAttack == Common.uselessTypeFlame && skillTriggerCount < skill.TriggerCount
						&& Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd) {
						skillTriggerCount++;
						isUseSkill = true;
					} else {
						Player.GetPlayer ().SetDieTypeFlame (Player.GetPlayer ().GetDieTypeFlame () + 1);
						isActive = false;
						deathEffect = Instantiate (dieEffectMagicFlame);
						deathEffect.transform.SetParent(effectCenter.transform, false);
						deathEffect.transform.position = effectCenter.transform.position;
						anima.SetBool (jumpKey, false);
						anima.SetBool (downMagicKey, true);
						gameController.SendMessage ("GameEnd");
						isDie = true;
						canDeleteWood = true;
					}
					break;
				case Common.deadTypeMagicThunder:
					if (itemStatus.DisableAttack == Common.uselessTypeThunder && itemTriggerCount < itemStatus.TriggerCount 
						&& Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd) {
						itemTriggerCount++;
						isUseItem = true;
					} else if (skill.DisableAttack == Common.uselessTypeThunder && skillTriggerCount < skill.TriggerCount
						&& Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd) {
						skillTriggerCount++;
						isUseSkill = true;
					} else {
						Player.GetPlayer ().SetDieTypeThunder (Player.GetPlayer ().GetDieTypeThunder () + 1);
						isActive = false;
						deathEffect = Instantiate (dieEffectMagicThunder);
						deathEffect.transform.SetParent(effectCenter.transform, false);
						deathEffect.transform.position = effectCenter.transform.position;
						anima.SetBool (downMagicKey, true);
						gameController.SendMessage ("GameEnd");
						canDeleteWood = true;
						isDie = true;
					}
					break;
				case Common.deadTypeSlash:
					if (itemStatus.DisableAttack == Common.uselessTypeSlash && itemTriggerCount < itemStatus.TriggerCount 
						&& Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd) {
						itemTriggerCount++;
						isUseItem = true;
					} else if (skill.DisableAttack == Common.uselessTypeSlash && skillTriggerCount < skill.TriggerCount 
						&& Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd) {
						skillTriggerCount++;
						isUseSkill = true;
					} else {
						Player.GetPlayer ().SetDieTypeSlash (Player.GetPlayer ().GetDieTypeSlash () + 1);
						isActive = false;
						anima.SetBool (jumpKey, false);
						deathEffect = Instantiate (dieEffectSlash);
						deathEffect.transform.SetParent(transform, false);
						deathEffect.transform.position = effectCenter.transform.position;
						anima.SetBool (downSlashKey, true);
						gameController.SendMessage ("GameEnd");
						isDie = true;
					}
					break;
				case Common.deadTypeArrow:
					if (itemStatus.DisableAttack == Common.uselessTypeArrow && itemTriggerCount < itemStatus.TriggerCount 
						&& Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd) {
						itemTriggerCount++;
						isUseItem = true;
					} else if (skill.DisableAttack == Common.uselessTypeArrow && skillTriggerCount < skill.TriggerCount 
						&& Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd) {
						skillTriggerCount++;
						isUseSkill = true;
					} else {
						Player.GetPlayer ().SetDieTypeArrow (Player.GetPlayer ().GetDieTypeArrow () + 1);
						isActive = false;
						anima.SetBool (jumpKey, false);
						deathEffect = Instantiate (dieEffectArrow);
						deathEffect.transform.SetParent(transform, false);
						deathEffect.transform.position = transform.position + new Vector3 (0.0f, 0.5f, 0.0f);
						anima.SetBool (downKey, true);
						gameController.SendMessage ("GameEnd");
						isDie = true;
					}
					break;
				// Flowed deaths cannot be absorbed; the wood the character stood on is destroyed
				// too.
				case Common.deadTypeFlowed:
					Player.GetPlayer ().SetDieTypeFlowed (Player.GetPlayer ().GetDieTypeFlowed () + 1);
					isActive = false;
					anima.SetBool (jumpKey, false);
					foreach (Transform child in gameObject.transform) {
						Destroy (child.gameObject);
					}
					Destroy (wood);
					audioSouce.clip = dieRiverSE;
					audioSouce.Play ();
					deathEffect = Instantiate (dieEffectRiver);
					deathEffect.transform.SetParent(transform, false);
					deathEffect.transform.position = transform.position;
					gameController.SendMessage ("GameEnd");
					isDie = true;
					break;
				case Common.deadTypeDeadLine:
					// The character survives the dead line only if the item sets IsBackDeadLine;
					// this uses no item charge.
					if (itemStatus.IsBackDeadLine == false) {
						Player.GetPlayer ().SetDieTypeDeadLine (Player.GetPlayer ().GetDieTypeDeadLine () + 1);
						isActive = false;
						deathEffect = Instantiate (dieEffectSlash);
						deathEffect.transform.SetParent(transform, false);
						deathEffect.transform.position = effectCenter.transform.position;
						anima.SetBool (jumpKey, false);
						anima.SetBool (downKey, true);
						gameController.SendMessage ("GameEnd");
						isDie = true;
						canDeleteWood = true;
					}
					break;
				case Common.deadTypeWind:
					if (itemStatus.DisableAttack == Common.uselessTypeWind && itemTriggerCount < itemStatus.TriggerCount 
						&& Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd) {
						itemTriggerCount++;
						isUseItem = true;
					} else if (skill.DisableAttack == Common.uselessTypeWind && skillTriggerCount < skill.TriggerCount 
						&& Player.GetPlayer ().GetGameMode () == Common.gameModeStanderd) {
						skillTriggerCount++;
						isUseSkill = true;
					} else {
						Player.GetPlayer ().SetDieTypeWind (Player.GetPlayer ().GetDieTypeWind () + 1);
						isActive = false;
						anima.SetBool (jumpKey, false);
						anima.SetBool (downKey, true);
						gameController.SendMessage ("GameEnd");
						isDie = true;
					}
					break;
				default:
					isActive = false;
					anima.SetBool (jumpKey, false);
					anima.SetBool (downKey, true);
					gameController.SendMessage ("GameEnd");
					isDie = true;
					break;
				}
				// Once the item's charges are used up it is discarded at once; otherwise
				// BreakEffect shows the hit on its icon.
				if (isUseItem) {
					if (itemStatus.TriggerCount <= itemTriggerCount) {
						instantEffects.DestroyStartEffects ();
						itemStatus = new InstantItem ();
						itemTimeCount = 0;
						itemTriggerCount = 0;
					} else {
						instantEffects.BreakEffect (itemStatus.IconNum);
					}
				}
				if (isUseSkill) {
					instantEffects.BreakEffect (skill.IconNum);
				}
				if (isDie) {
					countTime += Time.deltaTime;
					if (colliderDestryTime <= countTime) {
						gameObject.GetComponent<BoxCollider> ().enabled = false;		
					}
					GameObject commonEffect = Instantiate (dieEffectCommon);
					commonEffect.transform.SetParent(transform, false);
					commonEffect.transform.position = transform.position;
					blink.SetCanBlink (false);
					// Saves after the death counters above have been increased.
					GameData.GetInstance ().Save ();
				}
			}
		}
	}

	//足場移動のキャンセル
	public override void CancelMove(float moveDelayTime){ 
		// Ignored while movement is blocked or while heading onto scaffolding. Otherwise the
		// legacy animation plays backwards, the target returns to previousPosition so Update eases
		// back, and input is held for moveDelayTime seconds.
		if (canMove && !canPenetration) {
			if (GetComponent<Animation> () && animationMove) {
				GetComponent<Animation> () [animationMove.name].speed = -speed;
			}
			Debug.Log ("previousPosition " + previousPosition);
			Debug.Log ("targetPosition " + targetPosition);
			targetPosition = previousPosition;
			moveDelay = moveDelayTime;
			anima.SetBool (jumpKey, false);
		}
	}


	//コインの加算エフェクトを表示
	public void AddCoinEffect(int coins){
		// A second pickup before the ticks finish replaces the remaining count instead of adding
		// to it.
		coinEffectCount = coins;
		GameObject effect = Instantiate (addCoinCount);
		effect.transform.SetParent(transform, false);
		effect.transform.position = transform.position;
		// The floating number is turned to match the character's facing.
		effect.GetComponent<CoinCountEffect> ().SetRotaion(new Vector3 (0, transform.eulerAngles.y, 0));
		effect.GetComponent<CoinCountEffect> ().SetNumber(coins);
		if (coinNumber == null) {
			coinNumber = GameObject.Find ("CoinText").GetComponent<CoinNumberController> ();
		}
	}

	//キャラクターと障害物が衝突したときの処理
	void OnTriggerEnter (Collider collider){
		if (isActive) {
			// The coin is matched by its instance name; the value AddCoin returns is both
			// displayed and stored for GetDeilveryCoin.
			if (collider.name == "Coin(Clone)") {
				deliveryCoin = collider.GetComponent<CoinController> ().GetCoin ();
				deliveryCoin = gameController.GetComponent<GameContoroller> ().AddCoin (deliveryCoin);
				AddCoinEffect (deliveryCoin);
			}
	
			if (collider.tag == "Item") {
				GameObject item = collider.transform.gameObject.GetComponent<ItemObjectController> ().GetItemModel ();
				GameObject effect = Instantiate (addItemEffect);
				effect.transform.SetParent(transform, false);
				effect.transform.position = transform.position + new Vector3 (0, Common.spaceSize, 0);
				effect.GetComponent<ItemEffectController> ().SetItemObject (item);
			}
			// A chest gives an item effect only when it reports being open.
			if (collider.tag == "Chest" && collider.transform.gameObject.GetComponent<ChestController> ().GetIsOpen ()) {
				GameObject item = collider.transform.gameObject.GetComponent<ChestController> ().GetItemModel ();
				GameObject effect = Instantiate (addItemEffect);
				effect.transform.SetParent(transform, false);
				effect.transform.position = transform.position + new Vector3 (0, Common.spaceSize, 0);
				effect.GetComponent<ItemEffectController> ().SetItemObject (item);
			}
			if (collider.tag == "Scaffolding") {
				// The jump is retargeted onto a scaffolding piece only when the piece lies exactly
				// on the destination row in z, and only once per jump; canPenetration then
				// protects that jump from CancelMove.
				if (targetPosition.z == collider.transform.position.z && canFitWoodPos) {
					targetPosition = collider.transform.position;
					canPenetration = true;
					canFitWoodPos = false;
				}
			}
			// While contactCounter is positive, entering any child of MoveLimits blocks movement
			// until OnTriggerExit releases it.
			if (contactCounter > 0){
				if (collider.transform.parent != null && collider.transform.parent.name == "MoveLimits") {
					canMove = false;
				}
			}
		}

		//使う測のエフェクトが当たった際の処理
		if (collider.name == "LineMagic(Clone)" && itemStatus.DisableAttack != Common.uselessTypeWind) {
			// True while the skill still has wind charges; the hit is then ignored without using a
			// charge.
			bool isNotUseSkill = skill.DisableAttack == Common.uselessTypeWind ?
				skill.TriggerCount > skillTriggerCount : false;
			GameContoroller controller = 
				gameController.GetComponent<GameContoroller> ();
			if (!controller.GetIsPause () && !isNotUseSkill) {
				isHitLineMagi = true;
				lineMagi = collider.transform;
				// CancelMove(0) sends the jump back with no delay, then x is snapped onto the
				// magic.
				CancelMove (0);
				transform.position = new Vector3 (lineMagi.position.x, transform.position.y, transform.position.z);
			}
		}
	}

	void OnTriggerExit(Collider collider){
		// Leaving a limit while blocked: ending up past the left or right limit means the
		// character was carried off and dies as flowed; otherwise movement is allowed again.
		if (collider.transform.parent != null && collider.transform.parent.name == "MoveLimits" && canMove == false) {
			if (collider.name == "LimitLeft") {
				if (transform.position.x < collider.transform.position.x) {
					Die (Common.deadTypeFlowed);
					return;
				}
			}
			if (collider.name == "LimitRight") {
				if (collider.transform.position.x < transform.position.x) {
					Die (Common.deadTypeFlowed);
					return;
				}
			}
			canMove = true;	
		}
	}

	//ブロックの上に乗っている必要がないかを判断するための挙動（使う
	void OnTriggerStay(Collider collider){
		// While idle on scaffolding, the character is pinned to the piece every physics step, so
		// it follows the piece as it moves; this ends penetration and allows retargeting again.
		if (collider.tag == "Scaffolding") {
			if (isActive && !isMoving) {
					transform.position = collider.gameObject.transform.position;
					wood = collider.gameObject.transform.parent.gameObject;
					canPenetration = false;
					canFitWoodPos = true;
			} else if (collider.transform.parent.name == "Wood(Clone)" && canDeleteWood) {
				Destroy(collider.transform.parent.gameObject);
				DropDownRiver ();
			}
		}
	}


	public bool GetIsActive(){
		return isActive;
	}

	public void SetIsActive(bool active){
		isActive = active;
	}

	public Vector3 GetPosition(){
		return transform.position;
	}

	public void AddContactCounter(){
		contactCounter++;
	}

	/// <summary>
	/// Clamped so that extra calls can never leave the counter negative.
	/// </summary>
	public void SubContactCounter(){
		contactCounter--;
		if (contactCounter < 0) {
			contactCounter = 0;
		}
	}

	public int GetContactCounter(){
		return contactCounter;
	}
	//マーカーの表示時間を加算
	public void SetTargetTime(float tTime){
		targetTime += tTime;
	}

	/// <summary>
	/// The river splash without ending the game; the null checks let it run even when the sound or
	/// animator is missing.
	/// </summary>
	public void DropDownRiver(){
		if (!isDropDownRiver) {
			isDropDownRiver = true;
			if (dieRiverSE != null) {
				audioSouce.clip = dieRiverSE;
				audioSouce.Play ();
			}

			if (anima != null) {
				anima.SetBool (jumpKey, false);
			}
			foreach (Transform child in gameObject.transform) {
				Destroy (child.gameObject);
			}
			GameObject deathEffect = Instantiate (dieEffectRiver);
			deathEffect.transform.SetParent(transform, false);
			deathEffect.transform.position = transform.position;
		}
	}

	/// <summary>
	/// Stops Update from pinning x to the line magic.
	/// </summary>
	public void RemoveLineMagi(){
		isHitLineMagi = false;
		lineMagi = null;
	}

	//アイテムの効果を設定する
	public void SetItemStatus(InstantItem item){
		itemStatus = item;
		instantEffects.SetEffects (itemStatus);
		Sprite classicIcon = instantEffects.GetIconSprite (itemStatus.IconNum);
		if (instantEffects != null && itemStatus.Name != null) {
			GameObject effect = Instantiate (instantItemGetEffects);
			effect.transform.SetParent (transform);
			effect.transform.position = transform.position;
			if (classicIcon != null) {
				effect.GetComponentInChildren<SpriteRenderer> ().sprite = classicIcon;
			}
		}
		isGetedInstantItem = true;
		itemTimeCount = 0;
		itemTriggerCount = 0;
	}
		
	//ゲーム開始時の「イライラエフェクト」の表示
	public void CreateImpatientEffect(){
		if (impatientEffect != null) {
			GameObject effect = Instantiate (impatientEffect);
			effect.transform.SetParent (transform);
			effect.transform.position = transform.position;
		}
	}
	public int GetDeilveryCoin(){
		return deliveryCoin;
	}
	//死因を取得
	public int GetDeathTypeID(){
		return deathTypeID;
	}
	public bool GetIsMove(){
		return isMoving;
	}
	//鍵を持っていない時の表示
	public void NotHaveKey(){
		keyMarker.SetActive (true);
	}
	//保持している「アイテム獲得」スキルを取得
	public Skill GetSkill(){
		// A locked skill is reported as a new Skill.
		return isOpenSkill ? skill : new Skill ();
	}
	public bool GetIsOpenSkill(){
		return isOpenSkill;
	}
	//保持している「アイテム獲得」アイテムを取得
	public InstantItem GetItemStatus(){
		return itemStatus;
	}
	//アイテム効果のエフェクトを中断するための処理
	public void ResetItemEffectTime(){
		itemStatus.EffectTime = 0;
	}
		
		
	private bool CheackWindMagiHit(){
		return false;
	}
}
