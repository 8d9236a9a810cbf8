/*
 * Drives three spell buttons. At start it reads each slot's upgrade tier from GameData, shows that
 * tier's icon and unlocks the slot, then runs a repeating coroutine that counts cooldowns down and
 * copies them into the buttons' fill images. OnClick treats a nonzero fill as still cooling down,
 * casts the clicked slot's spell at its tier and restarts that cooldown. Tier 3 spells also start
 * coroutines that keep spawning effects near the aimer, reading its position on every spawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RightSection : MonoBehaviour {

	private GameObject aimer;

	//技能冷却时间
	private float magicTime1;
	private float magicTime2;
	private float magicTime3;
	public Image magic1;
	public Image magic2;
    public Image magic3;

	/// <summary>
	/// Full cooldown length in ticks, and the divisor for every fill; 200 ticks at 0.02 s is about
	/// 4 seconds.
	/// </summary>
	private float maxMagic = 200;

	private static Dictionary<string,int> kb;

	//连发时间
	private int iceRainTime=30;
	private int fireRainTime=30;
	private int stormTime=10;

	private void Start () {

		// Starting at 100 of 200, each button opens half full and is ready after about 100 ticks,
		// 2 seconds.
		magicTime1 = 100;
		magicTime2 = 100;
		magicTime3 = 100;

		// Tier per slot comes from its upstates row: column 2 gives 3, column 1 gives 2, column 0
		// gives 1. Slot 1 falls back to 1 and the others to 0.
		GameData.getInstance ().cMagic1 = 1;
		if (GameData.getInstance ().upstates [1, 2] == 1) {
			GameData.getInstance ().cMagic1 = 3;
		} else if (GameData.getInstance ().upstates [1, 1] == 1) {
			GameData.getInstance ().cMagic1 = 2;
		}

		GameData.getInstance ().cMagic2 = 0;
		if (GameData.getInstance ().upstates [2, 2] == 1) {
			GameData.getInstance ().cMagic2 = 3;
		} else if (GameData.getInstance ().upstates [2, 1] == 1) {
			GameData.getInstance ().cMagic2 = 2;
		} else if (GameData.getInstance ().upstates [2, 0] == 1) {
			GameData.getInstance ().cMagic2 = 1;
		}

		GameData.getInstance ().cMagic3 = 0;
		if (GameData.getInstance ().upstates [3, 2] == 1) {
			GameData.getInstance ().cMagic3 = 3;
		} else if (GameData.getInstance ().upstates [3, 1] == 1) {
			GameData.getInstance ().cMagic3 = 2;
		} else if (GameData.getInstance ().upstates [3, 0] == 1) {
			GameData.getInstance ().cMagic3 = 1;
		}
		GameObject button1 = GameObject.Find("slot1");
		GameObject button2 = GameObject.Find("slot2");
		GameObject button3 = GameObject.Find("slot3");
		// Only the icon whose index equals the slot's tier stays active. For slots 2 and 3 a match
		// also hides the lock, so tier 0 hides every icon and keeps the lock shown.
		for (int i = 1; i <= 3; i++) {
			Transform icon1 = button1.transform.Find("icon" + i);

			if (i != GameData.getInstance().cMagic1) {
				icon1.gameObject.SetActive(false);
			}
			Transform icon2 = button2.transform.Find("icon" + i);

			if (i != GameData.getInstance().cMagic2) {
				icon2.gameObject.SetActive(false);
			}else{
				button2.transform.Find("lock").gameObject.SetActive(false);
			}

			Transform icon3 = button3.transform.Find("icon" + i);

			if (i != GameData.getInstance().cMagic3) {
                icon3.gameObject.SetActive(false);
            }else{
                button3.transform.Find("lock").gameObject.SetActive(false);
            }
		}
        
		StartCoroutine ("waits");

		aimer = GameObject.Find ("aimer");
	}

	/// <summary>
	/// Every 0.02 s this lowers each nonzero cooldown by one and rewrites all three fills. Right
	/// after a cast the fill is 200/200 = 1; 100 ticks later it is 0.5.
	/// </summary>
	IEnumerator waits(){
		while (true) {
			yield return new WaitForSeconds (0.02f);
			if (magicTime1 > 0) {
				magicTime1--;
			}

			if (magicTime2 > 0) {
				magicTime2--;
			}

			if (magicTime3 > 0) {
				magicTime3--;
			}

			magic1.fillAmount = magicTime1/maxMagic;
			magic2.fillAmount = magicTime2/maxMagic;
			magic3.fillAmount = magicTime3/maxMagic;
		}
	}
	
	private void FixedUpdate () {

	}
	


	public void OnClick(Image g){
		// A fill above zero means the slot is still cooling down, so the click is ignored.
		if (g.fillAmount > 0) {
			return;
		}

		// The slot is chosen by the name of the image's parent, the same slot objects found in
		// Start.
		switch (g.transform.parent.name) {
		case "slot1":
			magicTime1 = maxMagic;
			switch (GameData.getInstance ().cMagic1) {
			case 1:
				createIce (1);
				magicTime1 = maxMagic;
				break;
			case 2:
				createIce (3);
				magicTime1 = maxMagic;
				break;
			case 3:
				    createIce(3);
					magicTime1 = maxMagic;
					iceRainTime = 50;
					StartCoroutine("createIceRain");
				break;	
			}

			break;
		case "slot2":
			switch (GameData.getInstance ().cMagic2) {
			case 1:
				createFire (1);
				magicTime2 = maxMagic;
				break;
			case 2:
				createFire (3);
				magicTime2 = maxMagic;
				break;
			case 3:
				createFire (3);
				magicTime2 = maxMagic;
				fireRainTime=50;
				StartCoroutine ("createFireRain");
				break;
			}
			break;
		case "slot3":
			switch (GameData.getInstance ().cMagic3) {
			case 1:
				createThunder (1);
				magicTime3 = maxMagic;
				break;
			case 2:
				createThunder (3);
				magicTime3 = maxMagic;
				break;
			case 3:
				createThunder (3);
				magicTime3 = maxMagic;
				stormTime = 10;
				StartCoroutine ("createStorm");
				break;
			}
			break;
		}
		// A fill of 1 blocks further clicks until the next tick of waits rewrites it from the
		// cooldown.
		g.fillAmount = 1;
	}

    //创造冰块
    private void createIce(int iceNum){
		GameObject tice = GameObject.Find ("icemagic_1");
		// The first piece sits at the aimer with y capped at -1. The sorting order draws lower
		// pieces in front: y = -1.5 gives 1000 + 150 = 1150.
		tice = Instantiate (tice, new Vector3(aimer.transform.position.x,Mathf.Min(aimer.transform.position.y,-1),0), Quaternion.identity);
		tice.GetComponent<SpriteRenderer> ().sortingOrder = 1000 - (int)(tice.transform.position.y * 100);
		tice.GetComponent<IceMagic1>().play();

		// Each extra piece gets an x within 1 of the aimer, capped at 3, and a y in [-2, -1). It
		// is cloned from the previous instance.
		for (int i = 0; i < iceNum-1; i++) {
			float tx2 = Mathf.Min(aimer.transform.position.x + Random.Range(-1f,1),3);
			tice = Instantiate (tice, new Vector3(tx2,Random.Range(-2f,-1),0), Quaternion.identity);
			tice.GetComponent<SpriteRenderer> ().sortingOrder = 1000 - (int)(tice.transform.position.y * 100);
			tice.GetComponent<IceMagic1>().play();
		}
    }

	//从天上掉落下的冰块
	IEnumerator createIceRain(){
		// While the shared counter lasts, one iceberg spawns every 0.1 s; a tier 3 cast sets it to
		// 50, about 5 seconds. Each slides 2 left and 3 down over 0.3 s, then IceBurge.ground
		// runs, and it is destroyed after 1 s.
		while (iceRainTime > 0) {
			yield return new WaitForSeconds(0.1f);

			GameObject ticeBurge = GameObject.Find("iceburg_ori");
			ticeBurge = Instantiate (ticeBurge, new Vector3(aimer.transform.position.x + Random.Range(-2f,2),Random.Range(0f,2),0), Quaternion.identity);
			ticeBurge.transform.localEulerAngles = new Vector3(0,0,-45);

			Destroy(ticeBurge,1);
			Vector3 despos = new Vector3 (ticeBurge.transform.position.x - 2, ticeBurge.transform.position.y - 3, 0);
			ticeBurge.transform.DOMove (despos, 0.3f)
				.OnComplete(()=>iceOnGround(ticeBurge,despos));

			iceRainTime--;
		}
	}

	//冰块升起
	void iceOnGround(GameObject ticeBurge,Vector3 despos){
		ticeBurge.GetComponent<IceBurge> ().ground (despos);
	}

	//创造火球
	void createFire(int fireNum){
		GameObject tfireball = GameObject.Find ("magic_fire1");
		tfireball = Instantiate (tfireball, aimer.transform.position, Quaternion.identity);
		tfireball.GetComponent<SpriteRenderer> ().sortingOrder = 1000 - (int)(tfireball.transform.position.y * 100);
		tfireball.GetComponent<FireMagic>().play();

		for (int i = 0; i < fireNum-1; i++) {
			float tx2 = Mathf.Min(aimer.transform.position.x + Random.Range(-1f,1),3);
			tfireball = Instantiate (tfireball, new Vector3(tx2,Random.Range(-2f,-1),0), Quaternion.identity);
			tfireball.GetComponent<SpriteRenderer> ().sortingOrder = 1000 - (int)(tfireball.transform.position.y * 100);
			tfireball.GetComponent<FireMagic>().play();
		}
	}

	//火焰雨
	IEnumerator createFireRain(){
		while (fireRainTime > 0) {
			yield return new WaitForSeconds(0.1f);
		}
	}

	//创建雷电球
	void createThunder(int thunderNum){
		GameObject tthunderball = GameObject.Find ("magic_thunder");
		tthunderball = Instantiate (tthunderball, new Vector3(aimer.transform.position.x,Mathf.Min(aimer.transform.position.y,-1),0), Quaternion.identity);
		tthunderball.GetComponent<SpriteRenderer> ().sortingOrder = 1000 - (int)(tthunderball.transform.position.y * 100);
		tthunderball.GetComponent<ThunderMagic>().play();

		for (int i = 0; i < thunderNum-1; i++) {
			float tx2 = Mathf.Min(aimer.transform.position.x + Random.Range(-1f,1),3);
			tthunderball = Instantiate (tthunderball, new Vector3(tx2,Random.Range(-2f,-1),0), Quaternion.identity);
			tthunderball.GetComponent<SpriteRenderer> ().sortingOrder = 1000 - (int)(tthunderball.transform.position.y * 100);
			tthunderball.GetComponent<ThunderMagic>().play();
		}
	}
	//风暴
	IEnumerator createStorm()
	{
		// Ten spawns 0.3 s apart, about 3 seconds, each within 2 of the aimer's x and removed
		// after 1 s.
		while(stormTime>0){
			yield return new WaitForSeconds(0.3f);
			GameObject tstorm = GameObject.Find ("magic_storm");
			tstorm = Instantiate (tstorm, new Vector3(aimer.transform.position.x+Random.Range(-2f,2f),Random.Range(-3f,-1),0), Quaternion.identity);
			tstorm.GetComponent<ThunderStorm>().play();
			Destroy(tstorm,1);
			stormTime--;
		}
	}

	//加强法术
	void enhanceTime(){
		// Cuts the full cooldown to two thirds, e.g. 200 to about 133 ticks or 2.7 s, which also
		// raises the fill of cooldowns already running.
		maxMagic *= 2f / 3f;
	}
}
