/*
 * Places a treasure chest holding one item drawn from a weighted pool; it opens when touched with
 * a key or the picking skill. Start builds and shuffles the pool and spawns the season's chest
 * model. SetLength must then be called with the road length, so that the next Update draws an item
 * whose Conditions fits that length. A first touch plays the opening animation; once it ends,
 * Update swaps the chest model for the item model and sets isOpen. A later touch grants the item
 * and destroys the chest.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

public class ChestController : MonoBehaviour
{
    public string filePath = "Prefab/item/";  //変更可
    //	汎用性のため念のためないように対処 プレハブのフォルダを変更した際にここも変更すれば動く（変更可）
    public GameObject effect;
    public GameObject itemEffect;

    public AudioClip openSE;
    public AudioClip hitSE;
    public AnimationClip itemAnima;
    public int keyID = 1001;
    /// <summary>
    /// Items in this category are playable characters: they get a character model, and collecting
    /// one also calls AddCharacter.
    /// </summary>
    public int playerCategoryID = 1;

    /// <summary>
    /// Offset of the shown item model above the chest; it is reset to zero for character items.
    /// </summary>
    public Vector3 addPosition = new Vector3(0.0f, 0.5f, 0.0f);
    private GameObject contents;
    private List<Item> itemList = new List<Item>();
    private Item itemData;
    private bool isOpen = false;
    private KeyViewController key;
    private Animation anima;
    private bool isTouch = false;
    private AudioSource audioSource;
    private int length;
    /// <summary>
    /// Set by SetLength and cleared by the next Update, which draws itemData once for each
    /// SetLength call.
    /// </summary>
    private bool canSetDate = false;
    private GameCharacter character;
    private List<GameObject> chest;
    // 同じフレームに置かれた宝箱でも別々に抽選する
    private static System.Random sharedRandom = new System.Random();

    /// <summary>
    /// アイテム、宝箱の初期化を行います
    /// </summary>
    void Start()
    {
        List<Chest> chestList = Chest.GetChest();
        chest = SeasonController.GetSeasonController().GetChest();
        character = GameObject.Find(("Player")).GetComponent<GameCharacter>();
        // Weight multiplier taken from the character's skill. It applies only in standard mode and
        // only when IncidenceUpRate is non-zero; otherwise it is 1 and leaves weights unchanged.
        float rate = Player.GetPlayer().GetGameMode() == Common.gameModeStanderd && character.GetSkill().IncidenceUpRate != 0f ? character.GetSkill().IncidenceUpRate : 1;
        foreach (Chest chestMaster in chestList)
        {
            int weight = chestMaster.Rate;
            if (rate != 1)
            {

                string rareStr = character.GetSkill().IncidenceUpRarity;
                // Each character of IncidenceUpRarity is one rarity digit, so "34" boosts rarity 3
                // or 4. A Rate of 10 with a multiplier of 1.5 becomes 15, truncated toward zero.
                foreach (char rarity in rareStr)
                { 
                    if (Item.GetItem(chestMaster.ItemID).Rarity == int.Parse(rarity.ToString()) )
                    {
                        weight = (int)(weight * rate);
                        break;
                    }
                }
            }
            // The item is added weight times, so its chance of being drawn is proportional to its
            // weight; a weight of 0 leaves it out of the pool.
            for (int j = 0; j < weight; j++)
            {
                itemList.Add(Item.GetItem(chestMaster.ItemID));
            }
        }

        if (itemList.Count == 0)
        {
            Destroy(gameObject);
        }
        System.Random rnd = sharedRandom;

        int n = itemList.Count;
        int seasonNumber = SeasonController.GetSeasonController().GetSeasonNumber();
        // Fisher–Yates shuffle of the pool using the shared generator.
        while (n > 1)
        {
            n--;
            int k = rnd.Next(n + 1);
            Item value = itemList[k];
            itemList[k] = itemList[n];
            itemList[n] = value;
        }

        // The chest model is created only when the season index falls within the chest list. Its
        // animation is then found as the child whose name matches the new instance's name.
        if (chest.Count > seasonNumber)
        {
            contents = Instantiate(chest[seasonNumber]);
            contents.transform.SetParent(transform, false);
            contents.transform.position = transform.position;
            anima = transform.FindChild(contents.transform.name).GetComponent<Animation>();
            audioSource = gameObject.GetComponent<AudioSource>();
            // Volume follows the player's sound setting, and the hit sound is the default clip.
            audioSource.volume = EvvaRio.Player.GetPlayer().GetSoundVolume();
            audioSource.clip = hitSE;
        }
        character = GameObject.Find(("Player")).GetComponent<GameCharacter>();

    }

    void Update()
    {
        // Runs once after the first successful touch, which sets isTouch in OnTriggerEnter. It
        // waits until the opening animation has stopped playing.
        if (!isOpen && isTouch && !anima.isPlaying)
        {
            Destroy(contents);
            if (itemData.CategoryID == playerCategoryID)
            {
                // Character items load from the character model path and are turned 180 degrees
                // around the vertical axis, without the lift offset.
                contents = (GameObject)Instantiate(Resources.Load(Common.characterModelPath + itemData.ModelName));
                contents.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
                addPosition = new Vector3(0.0f, 0.0f, 0.0f);
            }
            else
            {
                // Other items spawn itemEffect on the chest and play the itemAnima clip on the
                // model.
                contents = (GameObject)Instantiate(Resources.Load(Common.itemModelPath + itemData.ModelName));
                GameObject effectObj = Instantiate(itemEffect);
                effectObj.transform.SetParent(gameObject.transform);
                effectObj.transform.position = transform.position;
                Animation animation = contents.AddComponent<Animation>();
                animation.AddClip(itemAnima, "anima");
                animation.clip = animation.GetClip("anima");
                animation.Play();

                
            }

            contents.transform.SetParent(transform, false);
            contents.transform.position = transform.position + addPosition;
            isOpen = true;
        }

        // The item is drawn here only after SetLength has supplied the road length.
        if (canSetDate)
        {
            canSetDate = false;
            if (Player.GetPlayer().GetGameMode() == Common.gameModeStanderd )
            {
                // In standard mode, removes the rarities the skill deletes and items whose
                // Conditions exceed the road length.
                itemList = ItemSelection(itemList, length);
            }

            // 道の長さで出せるアイテムが無ければ宝箱は出さない
            if (!itemList.Exists(item => length >= item.Conditions))
            {
                Destroy(gameObject);
                return;
            }
            System.Random random = sharedRandom;
            int itemListID = random.Next(itemList.Count);
            Debug.Log(itemData);
            // The loop redraws until an item's Conditions is at most the road length.
            while (length < itemList[itemListID].Conditions)
            {
                itemListID = random.Next(itemList.Count);
            }
            itemData = itemList[itemListID];
        }
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player")
        {
            GameContoroller gameController = GameObject.Find("GameController").GetComponent<GameContoroller>();
            GameCharacter player = GameObject.FindGameObjectWithTag("Player").GetComponent<GameCharacter>();

            // Touching an open chest collects the item; touching a closed one stops the player's
            // move for 0.2.
            if (isOpen)
            {
                gameController.AddItem(itemData.ID, true);
                if (itemData.CategoryID == playerCategoryID)
                {
                    gameController.AddCharacter(itemData.ID);
                }
                Destroy(gameObject);
            }
            else
                player.CancelMove(0.2f);

            if (!isTouch)
            {
                // Evaluates as keys > 0 || (CanPicking && standard mode): a key always opens the
                // chest, and the picking skill opens it only in standard mode.
                if (gameController.GetKeyNumber() > 0 || character.GetSkill().CanPicking && EvvaRio.Player.GetPlayer().GetGameMode() == Common.gameModeStanderd)
                {
                    // A key is consumed unless the picking skill applies in standard mode; in
                    // classic mode a key is always used.
                    if (!character.GetSkill().CanPicking || EvvaRio.Player.GetPlayer().GetGameMode() == Common.gameModeClassic)
                    {
                        gameController.UseKey();
                    }
                    audioSource.clip = openSE;
                    audioSource.Play();
                    isTouch = true;
                    anima.Play();
                    GameObject effectObj = Instantiate(effect);
                    effectObj.transform.SetParent(transform, false);
                    effectObj.transform.position = transform.position + new Vector3(0.0f, Common.spaceSize / 2, 0.0f);

                }
                else
                {
                    // Without a key or the picking skill, only the hit sound plays and the player
                    // is notified. isTouch stays false, so a later touch can try again.
                    audioSource.clip = hitSE;
                    audioSource.Play();
                    player.NotHaveKey();
                }
            }
        }
    }
    /// <summary>
    /// アイテムの内容を返します
    /// </summary>
    /// <returns>The item model.</returns>
    public GameObject GetItemModel()
    {
        // Finds the child by the current contents name, so it returns the chest model before the
        // swap and the item model after it.
        return transform.FindChild(contents.name).gameObject;
    }
    /// <summary>
    /// アイテムが表示されているかを返す
    /// </summary>
    /// <returns><c>true</c> if this instance is open; otherwise, <c>false</c>.</returns>
    public bool GetIsOpen()
    {
        return isOpen;
    }

    /// <summary>
    /// 道の長さを登録する
    /// </summary>
    /// <param name="len">Length.</param>
    public void SetLength(int len)
    {
        length = len;
        canSetDate = true;

    }

    /// <summary>
    /// Removes from the passed list in place, and returns, every entry whose rarity digit appears
    /// in the skill's DeleteRarity or whose Conditions exceeds length. The length test runs inside
    /// the rarity loop, so an empty DeleteRarity removes nothing; Update's own length check still
    /// applies.
    /// </summary>
    private List<Item> ItemSelection(List<Item> itemList, int length)
    {
        GameCharacter player = GameObject.Find(("Player")).GetComponent<GameCharacter>();
        List<Item> deleteItem = new List<Item>();
        foreach (Item item in itemList)
        {
            string rare = player.GetSkill().DeleteRarity;
            foreach (char rarity in rare)
            {
                if (int.Parse(rarity.ToString()) == item.Rarity || length < item.Conditions)
                {
                    deleteItem.Add(item);
                    break;
                }
            }
        }
        // Removal happens after the scan because a list cannot change while foreach enumerates it.
        // One entry is collected for each matching slot, so every weighted copy is removed.
        foreach (Item item in deleteItem)
        {
            itemList.Remove(item);
        }
        return itemList;
    }
}
