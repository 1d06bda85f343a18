/// <summary>
/// Grades a finished run from 0 to 3: one grade for each criterion the value reaches.
/// </summary>
public class ScoreCalc {

    private static ScoreCalc mySelf;

    private int[] coinCriteria = { 10, 30, 60 };    //コインの評価基準
    private int[] stepsCriteria = { 30, 80, 150 };  //距離の評価基準
    private int[] itemCriteria = { 1, 3, 5 };       //アイテムの種類数の評価基準

    public static ScoreCalc GetScoreCalc () {
        if (mySelf == null) {
            mySelf = new ScoreCalc ();
        }
        return mySelf;
    }

    public int CoinScore (int coin) {
        return Grade (coin, coinCriteria);
    }

    public int StepsScore (int steps) {
        return Grade (steps, stepsCriteria);
    }

    public int ItemScore (int items) {
        return Grade (items, itemCriteria);
    }

    private int Grade (int value, int[] criteria) {
        int grade = 0;
        foreach (int c in criteria) {
            if (value >= c) grade++;
        }
        return grade;
    }
}
