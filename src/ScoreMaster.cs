/*
 * Tracks a level's score, coins and five collectibles, updating the TextMesh counters as they
 * arrive. At level end, setWinPopUp counts the shown score up from 0, lighting a star at 30, 70
 * and 95 percent of maxP, and then shows the collectible count. saveGame writes to PlayerPrefs
 * under keys prefixed by sceneName, keeping the higher score and only ever setting the collectible
 * flags to 1.
 */
using UnityEngine;
using System.Collections;

public class ScoreMaster : MonoBehaviour {
public string sceneName;
public int score;
public int coins;
public bool collect1;
public bool collect2;
public bool collect3;
public bool collect4;
public bool collect5;
public bool specialObject;
public int collects = 0;
public GameObject endGame;
public TextMesh coinsText;
public TextMesh collectsText;
public TextMesh winScore;
public TextMesh collectScore;
public GameObject star1;
public GameObject star2;
public GameObject star3;
public Material starFull;
public GameObject partyStar;
public GameObject specialItem;
public Material specialItemOn;
public int maxP = 20000;
	// Use this for initialization
	void Start () {
	coinsText.text = coins.ToString();
	collectsText.text = collects.ToString() + "/5";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	public void setWinPopUp(){
	StartCoroutine(calculatePointsDone());
	setCollectScore();
	}
	
	public IEnumerator calculatePointsDone(){
	yield return new WaitForSeconds(0);
	var finalScore = this.score;
	float endTimer = -1;
	bool done1 = false;
	bool done2 = false;
	bool done3 = false;
	// Steps through every value from 0 to score inclusive. It pauses 0.01 s after each 100 steps,
	// or 101 for the first batch since endTimer starts at -1, so a score of 20000 needs about 200
	// pauses.
	for (int i=0; i<=finalScore; i++) {
		
			winScore.text = i.ToString();
		// Integer division, so the percentage is whole: with maxP 20000, i 6000 gives 30.
		int tempPer = i * 100 / maxP;
		// A star's material is set again on every step within its percent value, but the done
		// flags spawn its party effect only once. A score below 30 percent of maxP lights no star.
		switch(tempPer){
case 30:
			star1.renderer.material = starFull;
			if(done1 == false){
			Instantiate(partyStar, star1.transform.position, star1.transform.rotation);
			done1 = true;
			}
break;
case 70:
			star2.renderer.material = starFull;
			if(done2 == false){
			Instantiate(partyStar, star2.transform.position, star2.transform.rotation);
			done2 = true;
			}
break;
case 95:
			star3.renderer.material = starFull;
			if(done3 == false){
			Instantiate(partyStar, star3.transform.position, star3.transform.rotation);
			done3 = true;
			}
break;
}
		endTimer++;
		if(endTimer >= 100){
			yield return new WaitForSeconds(0.01f);
			endTimer = 0;
		}
}
}

public void setCollectScore(){
	// A value outside 0 to 5 leaves the text as it was.
	switch(collects){
	case 0:
		collectScore.text = "0/5";
		break;
	case 1:
		collectScore.text = "1/5";
		break;
	case 2:
		collectScore.text = "2/5";
		break;
	case 3:
		collectScore.text = "3/5";
		break;
	case 4:
		collectScore.text = "4/5";
		break;
	case 5:
		collectScore.text = "5/5";
		break;
		
		}
	}

	public void receiveScore(int valor){
		score = score + valor;
	}
	
	public void receiveCoins(){
		coins = coins + 1;
		coinsText.text = coins.ToString();
	}
	
	public void saveGame(){
		string keyScore = sceneName + "Score";
		string keyCole1 = sceneName + "Collectible1";
		string keyCole2 = sceneName + "Collectible2";
		string keyCole3 = sceneName + "Collectible3";
		string keyCole4 = sceneName + "Collectible4";
		string keyCole5 = sceneName + "Collectible5";
		string keySpecial = sceneName + "SpecialItem";
		
		// An unset key reads as 0, so any positive first score is saved.
		if(PlayerPrefs.GetInt(keyScore) < score){
		PlayerPrefs.SetInt(keyScore, score);
		}
		if(collect1){
		PlayerPrefs.SetInt(keyCole1, 1);
		}
		if(collect2){
		PlayerPrefs.SetInt(keyCole2, 1);
		}
		if(collect3){
		PlayerPrefs.SetInt(keyCole3, 1);
		}
		if(collect4){
		PlayerPrefs.SetInt(keyCole4, 1);
		}
		if(collect5){
		PlayerPrefs.SetInt(keyCole5, 1);
		}
		if(specialObject){
		PlayerPrefs.SetInt(keySpecial, 1);
		}
	}
	
	public void receiveCollect(int id){
		switch(id){
case 1:
	collect1 = true;
break;
case 2:
	collect2 = true;
break;
case 3:
	collect3 = true;
break;
case 4:
	collect4 = true;
break;
case 5:
	collect5 = true;
break;
		
		}
		// The count rises on every call, including repeated or unlisted ids, while the flags cover
		// only ids 1 to 5.
		collects = collects + 1;
		collectsText.text = collects.ToString() + "/5";
	}
	
	public void gotSpecialItem(){
		specialItem.renderer.material = specialItemOn;
		specialObject = true;
		// The bonus shows in the count-up only if it arrives before calculatePointsDone reads
		// score.
		score = score + 5000;
	}
}
