/*
 * Places the HUD pieces once at start by turning fixed fractions of the screen size into world
 * points in front of interfaceCam. The positions match the screen size at that moment only.
 */
using UnityEngine;

public class FixInterface : MonoBehaviour {
    public Camera interfaceCam;
    public GameObject heart;
    public GameObject heartBack;
    public GameObject heartText; 
    public GameObject coin;
    public GameObject coinText;
    public GameObject collect;
    public GameObject collectText;
    public GameObject item;
    public GameObject pauseBtn;

    void Start() {
        float heartX = 0;
        float heartBackX = 0;
        float heartTextX = 0;
        float coinX = 0;
        float coinTextX = 0;
        float collectX = 0;
        float collectTextX = 0;
        float itemX = 0;
        float pauseBtnX = 0;
        float itemY = 0;
        float textY = 0;

        // Each value is a percentage of the screen. On a screen 1280 pixels wide, heartX is 1280 ×
        // 6.56 / 100 ≈ 84 pixels from the left.
        heartX = Screen.width * 6.56f / 100;
        heartBackX = Screen.width * 13.75f / 100;
        heartTextX = Screen.width * 12.08f / 100;
        coinX = Screen.width * 30.93f / 100;
        coinTextX = Screen.width * 29.89f / 100;
        collectX = Screen.width * 48.54f / 100;
        collectTextX = Screen.width * 46.45f / 100;
        itemX = Screen.width * 62.5f / 100;
        pauseBtnX = Screen.width * 94.8f / 100;
        // Icons share one height and the texts sit slightly lower. On a screen 720 pixels high,
        // itemY ≈ 658 and textY ≈ 655.
        itemY = Screen.height * 91.4f / 100;
        textY = Screen.height * 90.93f / 100;


        // The z value is the distance from the camera. So heartBack at 7.5 sits behind the heart
        // at 7.3, and the coin and collect texts at 7.1 sit in front.
        heart.transform.position = interfaceCam.ScreenToWorldPoint(new Vector3(heartX, itemY, 7.3f));
        heartBack.transform.position = interfaceCam.ScreenToWorldPoint(new Vector3(heartBackX, itemY, 7.5f));
        heartText.transform.position = interfaceCam.ScreenToWorldPoint(new Vector3(heartTextX, textY, 7.3f));
        coin.transform.position = interfaceCam.ScreenToWorldPoint(new Vector3(coinX, itemY, 7.3f));
        coinText.transform.position = interfaceCam.ScreenToWorldPoint(new Vector3(coinTextX, textY, 7.1f));
        collect.transform.position = interfaceCam.ScreenToWorldPoint(new Vector3(collectX, itemY, 7.3f));
        collectText.transform.position = interfaceCam.ScreenToWorldPoint(new Vector3(collectTextX, textY, 7.1f));
        item.transform.position = interfaceCam.ScreenToWorldPoint(new Vector3(itemX, itemY, 7.3f));
        pauseBtn.transform.position = interfaceCam.ScreenToWorldPoint(new Vector3(pauseBtnX, itemY, 7.3f));
       
        
    }
	

	void Update () {
	
	}


}
