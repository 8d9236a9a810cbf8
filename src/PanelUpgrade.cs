/*
 * Upgrade grid of four rows by three cells, where each cell is a child named by its 1-based column
 * inside a child named by its 1-based row. refresh colours every cell from GameData: upgraded
 * cells turn yellow, the first unupgraded cell in a row turns green, and later cells keep a white
 * frame with a grey icon. Tapping a cell runs refreshDetail, which caches the cell's row, column
 * and costs in fields and shows the confirm button only for an affordable green cell. Confirming
 * marks the cell upgraded, spends its stars, raises ChangeStar, saves every state to PlayerPrefs
 * and redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelUpgrade : UI.Popup
{
    /// <summary>
    /// Set to this transform at the start of refresh; row objects are looked up as its direct
    /// children.
    /// </summary>
    Transform containerbg;
    public GameObject Detail;
    public GameObject btnConfirm;
    public Text tip1, tip2;
    public Image DetailIcon;
    /// <summary>
    /// Sets GameData's isLock flag and draws the grid once; after that, this class redraws the grid
    /// only after a confirm.
    /// </summary>
    void Start()
    {
        GameData.getInstance().isLock = true;
        refresh();
    }
    public void refresh()
    {
        containerbg = transform;
        // The first pass resets every cell to the locked look and writes its star cost from
        // needstars[row, column] using 0-based indices; every row and cell child must exist, or
        // the Find chain throws.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                Transform n = containerbg.Find((i + 1).ToString()).Find((j + 1).ToString());
                Transform icon = n.Find("icon");
                Transform star = n.Find("nstar");
                n.GetComponent<Image>().color = Color.white;
                icon.GetComponent<Image>().color = Color.gray;
                // Cells without an nstar child are allowed and simply show no cost.
                if (star != null)
                {
                    star.GetComponent<Image>().color = Color.white;                    
                }             
                if (star != null)
                {
                    star.GetComponentInChildren<Text>().text = (GameData.getInstance().needstars[i, j]).ToString();
                }
            }
        }
        // The second pass walks each row left to right: cells with state 1 turn yellow, and the
        // first cell that is not upgraded turns green and ends that row, so later cells keep the
        // first pass's look. For example, states 1,0,0 give yellow, green, white.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                Transform n = containerbg.Find((i + 1).ToString()).Find((j + 1).ToString());
                
                Transform icon = n.Find("icon");
                Transform star = n.Find("nstar");
                if (GameData.getInstance().upstates[i, j] == 1)
                {
                    n.GetComponent<Image>().color = Color.yellow;
                    if (star != null)
                    {
                        star.GetComponent<Image>().color = Color.yellow;
                    }                   
                    icon.GetComponent<Image>().color = Color.white;

                }
                else
                {
                    n.GetComponent<Image>().color = Color.green;
                    if (star != null)
                    {
                        star.GetComponent<Image>().color = Color.yellow;
                    }                    
                    icon.GetComponent<Image>().color = Color.white;

                    break;
                }
            }
        }
    }
    /// <summary>
    /// Dispatches on the clicked object's name; any other name does nothing.
    /// </summary>
    public void OnClick(GameObject g)
    {
        switch (g.name)
        {
            case "btnClose":
                GameManager.getInstance().playSfx("menuclose");
                Close();

                break;    
            case "btnConfirm":
                GameManager.getInstance().playSfx("usecoin");
                // Relies on the row, column and star cost cached by the last refreshDetail call,
                // so a cell must be selected first; the button is only shown for an affordable
                // green cell.
                GameData.getInstance().upstates[tRow-1, tCol-1] = 1;
                GameData.getInstance().myStar -= tNeedStar;
                Common.EventNotifier<CommonEvent>.Instance.Notify(CommonEvent.ChangeStar);
                // Serialises all 12 states row by row, with cells joined by '_' and rows by '#',
                // for example 1_1_0#1_0_0#0_0_0#0_0_0, and stores the result under the upstates
                // key.
                string str = string.Empty;
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        str += (GameData.getInstance().upstates[i, j].ToString());
                        if (j < 2)
                        {
                            str += "_";
                        }
                    }
                    if (i < 3)
                    {
                        str += "#";
                    }
                }
                PlayerPrefs.SetString("upstates", str);
                // The grid is redrawn before the detail panel because refreshDetail reads the
                // cell's colour, and the newly upgraded cell must already be yellow.
                refresh();
                refreshDetail(cItem);
                break;
        }
    }
    public void OnTouchIcon(GameObject g)
    {
        // Caches the tapped cell's position and costs in the fields below and updates the detail
        // panel.
        refreshDetail(g);

        if (tRow == 1)
        {
            switch(tCol)
            {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
            }
        }
        else if (tRow == 2)
        {
            switch (tCol)
            {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
            }
        }
        else if (tRow == 3)
        {
            switch (tCol)
            {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
            }
        }
        else if (tRow == 4)
        {
            switch (tCol)
            {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
            }
        }
    }
    /// <summary>
    /// Selection state written by refreshDetail and read by the confirm branch of OnClick; tRow and
    /// tCol are 1-based.
    /// </summary>
    GameObject cItem;
    int tRow, tCol, tNeedLevel, tNeedStar;
    void refreshDetail(GameObject g)
    {     
        cItem = g;
        // The row comes from the parent's name and the column from the cell's own name; a name
        // that is not numeric makes int.Parse throw.
        tRow =int.Parse(g.transform.parent.name);
        tCol = int.Parse(g.name);
        tNeedLevel= GameData.getInstance().needlevels[tRow - 1, tCol - 1];
        tNeedStar = GameData.getInstance().needstars[tRow - 1, tCol - 1];
        tip1.text ="Level："+tNeedLevel.ToString()+ "\nStar：" + tNeedStar.ToString()+"\nDetail："+GameData.getInstance().upIllus[tRow-1, tCol-1];
        Image icon = g.transform.Find("icon").GetComponent<Image>();
        // Copies the cell icon's sprite, size and rotation so the detail icon matches the tapped
        // cell.
        DetailIcon.sprite = icon.sprite;
        DetailIcon.rectTransform.sizeDelta = icon.rectTransform.sizeDelta;
        DetailIcon.rectTransform.rotation = icon.rectTransform.rotation;
        // There are three outcomes. An upgraded cell shows Upgraded. A green cell, the next one in
        // its row, shows the confirm button only when both the star and the level needs are met,
        // and otherwise shows Can't Now. Any other cell asks the player to upgrade the cells on
        // its left first.
        if (GameData.getInstance().upstates[tRow - 1, tCol - 1] == 1)
        {
            tip2.gameObject.SetActive(true);
            btnConfirm.SetActive(false);
            tip2.text = "Upgraded";
        }
        else if (g.GetComponent<Image>().color == Color.green)
        {
            if (GameData.getInstance().myStar < tNeedStar || GameData.getInstance().myLevel < tNeedLevel)
            {
                tip2.gameObject.SetActive(true);
                btnConfirm.SetActive(false);
                tip2.text = "Can't Now";

            }
            else
            {
                tip2.gameObject.SetActive(false);
                btnConfirm.SetActive(true);
            }            
        }
        else
        {
            tip2.gameObject.SetActive(true);
            btnConfirm.SetActive(false);
            tip2.text = "Upgrade left first";
        }
    }
}
