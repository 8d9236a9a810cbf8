/*
 * GameData.Instance is made once, on first use. It carries the run's working state in plain fields
 * and fixed upgrade tables. Its saved values are read from and written to PlayerPrefs on every
 * access, with no cached copy. The exception is upstates, which is parsed once in the constructor
 * and then held in the field.
 */
using UnityEngine;

/// <summary>
/// coin, myStar, myLevel, levelPassed, cExp and upstates are kept in PlayerPrefs; the rest lasts
/// for the run.
/// </summary>
public class GameData : Service<GameData>
{
    public bool isLock;
    public int cLevel;
    public int cMagic1, cMagic2, cMagic3;
    public float life, maxLife, levelExp;
    public bool enhanced0, isFail, isWin;

    /// <summary>
    /// Upgrade state per row and column, 4 by 3 like the PanelUpgrade grid built in Scenes.
    /// </summary>
    public int[,] upstates = new int[4, 3];
    public int[,] needstars = { { 1, 2, 3 }, { 1, 2, 3 }, { 1, 2, 3 }, { 1, 2, 3 } };
    public int[,] needlevels = { { 1, 2, 3 }, { 1, 2, 3 }, { 1, 2, 3 }, { 1, 2, 3 } };
    public string[,] upIllus =
    {
        { "Upgrade 1", "Upgrade 2", "Upgrade 3" },
        { "Ice: one block", "Ice: three blocks", "Ice: three blocks and an ice rain" },
        { "Fire: one fireball", "Fire: three fireballs", "Fire: three fireballs and a fire rain" },
        { "Thunder: one strike", "Thunder: three strikes", "Thunder: three strikes and a storm" }
    };

    public GameData()
    {
        // Read in the form PanelUpgrade saves: "_" between cells and "#" between rows.
        string[] rows = PlayerPrefs.GetString("upstates", "").Split('#');
        // Extra rows or cells are ignored and missing ones stay 0: "1_0_0#2_1" gives [0,0]=1,
        // [1,0]=2 and [1,1]=1, with the rest 0.
        for (int i = 0; i < rows.Length && i < 4; i++)
        {
            string[] cells = rows[i].Split('_');
            for (int j = 0; j < cells.Length && j < 3; j++)
            {
                // TryParse writes 0 for a bad cell instead of throwing.
                int.TryParse(cells[j], out upstates[i, j]);
            }
        }
    }

    public static GameData getInstance()
    {
        return Instance;
    }

    public int coin
    {
        get { return PlayerPrefs.GetInt("coin", 0); }
        set { PlayerPrefs.SetInt("coin", value); }
    }

    public int myStar
    {
        get { return PlayerPrefs.GetInt("myStar", 0); }
        set { PlayerPrefs.SetInt("myStar", value); }
    }

    public int myLevel
    {
        // With nothing saved, myLevel reads 1, as levelPassed does.
        get { return PlayerPrefs.GetInt("myLevel", 1); }
        set { PlayerPrefs.SetInt("myLevel", value); }
    }

    public int levelPassed
    {
        get { return PlayerPrefs.GetInt("levelPassed", 1); }
    }

    public int cExp
    {
        get { return PlayerPrefs.GetInt("cExp", 0); }
    }
}
