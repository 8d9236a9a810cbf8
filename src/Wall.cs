/*
 * Tracks the wall's health and the player's level experience, keeps their bars and texts current,
 * and ends the round on defeat or win. Start reads the level from GameData and works out the first
 * experience threshold. FixedUpdate then checks experience on each physics step, levelling up and
 * refilling health when the bar fills. Damage arrives through hurt, and checkwin waits before
 * testing for remaining enemies.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class Wall : MonoBehaviour
{
	Image hppbr;
	Animator anim;
	GameObject hero;
	Text txthp;
	Vector3 camStartPos;
	Image expPbr;
	Text expTxt;
	float levelupEXP;
	public GameObject PanelGameOver;
	HpText hpText;
	bool isdead = false;

	private bool isluping = false;
    private GameObject lupmc;
    private GameObject luptxt;

    // Use this for initialization
    void Start()
	{
		anim = transform.parent.GetComponent<Animator>();
		initHP();
		camStartPos = Camera.main.transform.position;
		expTxt = GameObject.Find("expTxt").GetComponent<Text>();
		expPbr = GameObject.Find("expbarpb").GetComponent<Image>();
        // The threshold for level L is ((L-1)^3 + 60) / 5 * ((L-1)*2 + 60) * 2. Level 1 gives 12 *
        // 60 * 2 = 1440, and level 2 gives 12.2 * 62 * 2 = 1512.8.
        levelupEXP = (Mathf.Pow(GameData.getInstance().myLevel - 1, 3) + 60.0f) / 5.0f * ((GameData.getInstance().myLevel - 1) * 2 + 60) * 2.0f;

        GameData.getInstance().levelExp = GameData.getInstance().cExp;
    }

	void FixedUpdate()
	{
        refreshExpPbr();
	}


	void initHP()
	{
		hppbr = GameObject.Find("pbrhp").GetComponent<Image>();
		hppbr.fillAmount = 1.0f;
		// Health grows by 100 for each level above 1, and by half again when enhanced0 is set, so
		// level 1 enhanced gives 1800. maxLife copies it, so each call also refills the wall.
		GameData.getInstance().life = 1200 + (GameData.getInstance().myLevel - 1) * 100;
		if (GameData.getInstance().enhanced0)
		{
			GameData.getInstance().life *= 1.5f;
		}
		GameData.getInstance().maxLife = GameData.getInstance().life;
		hero = GameObject.Find("hero");
		txthp = GameObject.Find("hearthpTxt").GetComponent<Text>();
		txthp.text = GameData.getInstance().life.ToString() + "/" + GameData.getInstance().maxLife;
	}

	void hurt(float[] cHurtInfo)
	{
		if(isdead)
		{
			return;
		}

		if(hpText == null)
		{
			hpText = GameObject.Find("HpText").GetComponent<HpText>();
		}

        // cHurtInfo holds the damage, then the x and y where the damage number appears; that
        // number is removed after 0.2 seconds.
        GameObject item = hpText.spawnText(new Vector3(cHurtInfo[1], cHurtInfo[2]), (int)cHurtInfo[0]);
        Destroy(item, 0.2f);

        GameData.getInstance().life -= cHurtInfo[0];
		if (GameData.getInstance().life < 0)
		{
			GameData.getInstance().life = 0;
		}
		txthp.text = GameData.getInstance().life.ToString() + "/" + GameData.getInstance().maxLife;
		hppbr.fillAmount = GameData.getInstance().life / GameData.getInstance().maxLife;
		// Hits of 100 or more shake the camera, and resetPos then puts it back at its start
		// position.
		if (cHurtInfo[0] >= 100)
		{
			Camera.main.DOShakePosition(0.7f, 3, 10, 90).OnComplete(resetPos); 
		}

		if (GameData.getInstance().life <= 0)
		{
			isdead = true;
			anim.SetTrigger("dead");
			GameManager.getInstance().playSfx("wallclapse");
			GameData.getInstance().isFail = true;
			hero.SetActive(false);
			PanelGameOver.SetActive(true);
			GameObject.Find("ground").SendMessage("over");
		}
	}

	void resetPos()
	{
		Camera.main.transform.position = camStartPos;
	}

    void refreshExpPbr()
    {
        expPbr.fillAmount = GameData.getInstance().levelExp / levelupEXP;
        expTxt.text = GameData.getInstance().levelExp.ToString() + " / " + ((int)levelupEXP).ToString();

        // Once experience reaches the threshold, the surplus carries into the next level,
        // truncated to whole numbers. Only one level is gained per call, so a large surplus levels
        // up again on later steps.
        if (expPbr.fillAmount >= 1)
        {
            GameData.getInstance().myLevel++;
			Common.EventNotifier<CommonEvent>.Instance.Notify(CommonEvent.ChangeLevel);
            expPbr.fillAmount = 0;
            GameData.getInstance().levelExp = (int)GameData.getInstance().levelExp - (int)levelupEXP;
            levelupEXP = (Mathf.Pow(GameData.getInstance().myLevel - 1, 3) + 60.0f) / 5.0f * ((GameData.getInstance().myLevel - 1) * 2 + 60) * 2.0f;
            lupmc = GameObject.Find("congleveup");
            lupmc.GetComponent<Animator>().SetTrigger("lup");
            lupmc.transform.position = Vector3.zero;
            luptxt = lupmc.transform.Find("congleveuptxt").gameObject;
            luptxt.transform.localScale = new Vector3(0.1f, 0.1f, 1);
            
            luptxt.transform.DOScale(new Vector3(0.7f, 0.7f, 1f), 1f).SetEase(Ease.InBounce).OnComplete(()=>{}).SetUpdate(true);
            // Moving to its own position changes nothing and only acts as a 1.5 second wait before
            // the fade. SetUpdate(true) keeps these tweens running even when the time scale
            // changes.
            luptxt.transform.DOLocalMove(luptxt.transform.localPosition, 1.5f, false).SetUpdate(true).OnComplete(waitlupanimover);
            
            GameManager.getInstance().playSfx("levelup");

            initHP();
        }


        expTxt.text = GameData.getInstance().levelExp.ToString() + " / " + ((int)levelupEXP).ToString();
    }

    void waitlupanimover()
    {
        SpriteRenderer tsp1 = lupmc.GetComponent<SpriteRenderer>();
        SpriteRenderer tsp2 = luptxt.GetComponent<SpriteRenderer>();
        tsp1.DOFade(0f, 1f).OnComplete(() => {
            // The banner is moved far off screen and its colours restored, so the next level-up
            // starts fully visible.
            lupmc.transform.Translate(new Vector3(-100000, 0, 0));
            tsp1.color = Color.white;
            tsp2.color = Color.white;
        }).SetUpdate(true);
        tsp2.DOFade(0f, 0.7f).SetUpdate(true);
    }

    void gameWin()
	{
		GameData.getInstance().isWin = true;
		PanelGameOver.SetActive(true);
		GameObject.Find("ground").SendMessage("over");
	}

	void checkwin()
	{
		// Restarting the coroutine makes each call reset the two-second wait, so the win is
		// checked only two seconds after the last call.
		StopCoroutine("waitdie");
		StartCoroutine("waitdie");
	}

	IEnumerator waitdie()
	{
		yield return new WaitForSeconds(2f);
		int nEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
		if (nEnemy == 0)
		{
			gameWin();
		}
	}


	void refreshHp()
	{
		hppbr.fillAmount = GameData.getInstance().life / GameData.getInstance().maxLife;
		txthp.text = GameData.getInstance().life.ToString() + "/" + GameData.getInstance().maxLife;
	}
}
