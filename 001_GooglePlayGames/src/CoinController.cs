/*
 * Spawns a coin here with a chance set by the map's coin incidence and gives it a pseudo-random
 * value. It shows a copper, silver or gold model according to that value. GetCoin hands the value
 * over once.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinController : MonoBehaviour
{

  public GameObject copper;
  public GameObject silver;
  public GameObject gold;
  public int copperRange = 4;
  public int silverRange = 7;
  public int goldRange = 10;
  private int coinPrice;
  private const int MAX_PERCENT = 100;
  // 同じフレームに置かれたコインでも別々に抽選する
  private static System.Random sharedRandom = new System.Random();

  /// <summary>
  /// コインの初期化を行います
  /// </summary>
  void Start()
  {
    List<bool> seedIsIncidence = new List<bool>();
    int incidence = GameObject.Find("Floors").GetComponent<CreateMap>().GetCoinIncidence();
    // Builds 100 flags with the first incidence of them set, shuffles them and picks one at
    // random. The coin therefore survives with probability incidence/100; an incidence of 30 keeps
    // it 30% of the time.
    for (int i = 0; i < MAX_PERCENT; i++)
    {
      if (i < incidence)
      {
        seedIsIncidence.Add(true);
      }
      else
      {
        seedIsIncidence.Add(false);
      }
    }
    System.Random rnd = sharedRandom;

    int n = MAX_PERCENT;
    while (n > 1)
    {
      n--;
      int k = rnd.Next(n + 1);
      bool value = seedIsIncidence[k];
      seedIsIncidence[k] = seedIsIncidence[n];
      seedIsIncidence[n] = value;
    }
    System.Random random = sharedRandom;
    int res = random.Next(MAX_PERCENT);
    if (!seedIsIncidence[res])
    {
      // Destroy takes effect at the end of the frame, so the rest of Start still runs for a
      // removed coin, including the river-seed update.
      Destroy(gameObject);
    }
    // Seeded from the stored river seed plus whole seconds of play time; the computed price is
    // written back as the next seed.
    System.Random priceRandom = new System.Random(EvvaRio.Player.GetPlayer().GetRiverSeed() + (int)Time.time);
    int first = priceRandom.Next(1, Common.maxCoinPrice / 2 + 1);
    int second = priceRandom.Next(1, Common.maxCoinPrice / 2 + 1);
    int third = priceRandom.Next(1, Common.maxCoinPrice / 2 + 1);
    int fourth = priceRandom.Next(1, Common.maxCoinPrice / 2 + 1);
    // Four draws in [1, maxCoinPrice/2] combine as |first + third − second − fourth| + 2. For
    // example, 4, 1, 2, 3 give |6 − 4| + 2 = 4, a copper coin with the default ranges. A value of
    // 9 becomes maxCoinPrice when first or fourth is even.
    coinPrice = Mathf.Abs(first + third - (second + fourth)) + 2;
    if (coinPrice == 9)
    {
      if (first % 2 == 0 || fourth % 2 == 0)
      {
        coinPrice = Common.maxCoinPrice;
      }
    }
    EvvaRio.Player.GetPlayer().SetRiverSeed(coinPrice);
    Debug.Log("coin price = " + coinPrice);
    GameObject coinModel;
    if (coinPrice <= copperRange)
    {
      coinModel = Instantiate(copper);
    }
    else if (coinPrice <= silverRange)
    {
      coinModel = Instantiate(silver);
    }
    else
    {
      coinModel = Instantiate(gold);
    }
    coinModel.transform.SetParent(transform, false);
    coinModel.transform.position = transform.position;
  }

  // Update is called once per frame
  void Update()
  {

  }

  void OnTriggerEnter(Collider other)
  {
    if (other.tag == "Player")
    {
      Destroy(gameObject);
    }
  }
  /// <summary>
  /// コイン数を返します
  /// </summary>
  /// <returns>The coin.</returns>
  public int GetCoin()
  {
    // Returns the value and resets it to 0, so a second call yields 0.
    int coin = coinPrice;
    coinPrice = 0;
    return coin;
  }
}
