/*
 * Runs the home "book" menu scene: it sizes the canvas, switches between a learning tab and a
 * training tab, and starts other scenes or native Android screens from its buttons. Most buttons
 * store a scene name in CommonData.curGameName and then load the "Loading" scene. Many also check
 * the LearnLock preference first: when it is 1 they only show a tip for five seconds. Training
 * buttons also write the "CardGame" and "ObjectNum" preferences before loading "Card_6". The
 * privacy and help buttons place a parental-gate prefab under the "BookCanvas" object and act only
 * through the callback it is given.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Book_Main : MonoBehaviour {
	public GameObject learnLayout;
	public GameObject trainLayout;
	public Image Learning;
	public Image Training;

	/// <summary>
	/// Lock overlays shown on both tabs while LearnLock is 1, and the tip that locked buttons show
	/// for five seconds.
	/// </summary>
	public GameObject learnLock;
	public GameObject trainLock;
	public GameObject tip;

	public AudioSource _player;
	public AudioClip _audioBg;

	public GameObject btnEnglish;
	public GameObject btnMath;
	public GameObject btnChineseWord;

	/// <summary>
	/// Static, so it survives scene reloads within one run: it is 0 only for the first Start after
	/// launch and 1 each time the scene is entered again.
	/// </summary>
	static int firstTime = 0;
	/// <summary>
	/// Scales the UI against a 720-pixel reference height, so a 1080-pixel-high screen gives a
	/// scale factor of 1.5.
	/// </summary>
	void Awake(){
		GameObject canvasObj = GameObject.Find("BookCanvas");
		Canvas canvas = canvasObj.GetComponent<Canvas>();
		canvas.scaleFactor = Screen.height / 720f;

		// The three extra-app buttons are revealed only when the stored "StopNewApp" string is
		// exactly "1"; a missing key reads as "0" and leaves them as set in the scene.
		if(PlayerPrefs.GetString("StopNewApp","0").Equals("1")){
			btnEnglish.SetActive(true);
			btnMath.SetActive(true);
			btnChineseWord.SetActive(true);
		}
		
	}

	/// <summary>
	/// Swaps the shared AudioSource to the given clip, so any clip already playing on it stops; the
	/// loop flag is set after Play and applies to the clip just started.
	/// </summary>
	private void PlayCustomAudio(AudioClip clip,bool isLoop)
    {
        _player.clip=clip;
        _player.Play();
        _player.loop=isLoop;
    }

	// Use this for initialization
	void Start () {
		// LearnLock is written as 0 here, so the read below gets 0 and both lock overlays start
		// hidden.
		PlayerPrefs.SetInt("LearnLock",0);
		// When the scene is entered again, the last tab is restored from "LearnType": 1 selects
		// training, and any other value, or a missing key, selects learning.
		if(firstTime==1){
			int isLearn = PlayerPrefs.GetInt("LearnType",0);
			if(isLearn==1){   //训练
				Train_Click();
			}else{   //学习
				Learn_Click();
			}
		}
		firstTime = 1;

		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock == 1){
			learnLock.SetActive(true);
			trainLock.SetActive(true);
		}else{
			learnLock.SetActive(false);
			trainLock.SetActive(false);
		}

		tip.SetActive(false);

		PlayCustomAudio(_audioBg,true);
	}



	/// <summary>
	/// Each locked click starts its own copy of this coroutine, so with overlapping clicks the
	/// first copy to finish hides the tip early for the later ones.
	/// </summary>
	IEnumerator showTip(){
		tip.SetActive(true);
		yield return new WaitForSeconds(5);
		tip.SetActive(false);
		yield return null;
	}

	/// <summary>
	/// Shows the learning tab by giving the learn button its active sprite and the train button its
	/// untouched sprite, then refreshes the locks from LearnLock, which may have changed since
	/// Start.
	/// </summary>
	public void Learn_Click(){
		Learning.sprite = ResourcesUtil.Load<Sprite>("book/btn_learn.png");
		Training.sprite = ResourcesUtil.Load<Sprite>("book/btn_train_untouched.png");
		learnLayout.SetActive(true);
		trainLayout.SetActive(false);

		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock == 1){
			learnLock.SetActive(true);
			trainLock.SetActive(true);
		}else{
			learnLock.SetActive(false);
			trainLock.SetActive(false);
		}
	}

	/// <summary>
	/// Mirror of Learn_Click: swaps the two sprites the other way and shows the training layout.
	/// </summary>
	public void Train_Click(){
		Learning.sprite = ResourcesUtil.Load<Sprite>("book/btn_learn_untouched.png");
		Training.sprite = ResourcesUtil.Load<Sprite>("book/btn_train.png");
		learnLayout.SetActive(false);
		trainLayout.SetActive(true);

		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock == 1){
			learnLock.SetActive(true);
			trainLock.SetActive(true);
		}else{
			learnLock.SetActive(false);
			trainLock.SetActive(false);
		}
	}

	/*
	 * 进入各种小动物的界面
	 * */
	public void Animal_Click(){
		// Records the target scene in the shared CommonData.curGameName and then loads the
		// "Loading" scene; the other scene buttons follow the same two steps.
		CommonData.curGameName = "Animal_Scene";
		SceneManager.LoadScene("Loading");
	}

	public void Story_Click(){
		CommonData.curGameName = "story_main";
		SceneManager.LoadScene("Loading");
	}

	public void Baobao_Home_Click(){
		CommonData.curGameName = "Frog_Scene";
		SceneManager.LoadScene("Loading");
	}

	public void Fish_Click(){
		CommonData.curGameName = "Fish_Scene";
		SceneManager.LoadScene("Loading");
	}

	/// <summary>
	/// Locked buttons return after starting the tip, so neither the scene name nor the scene load
	/// changes.
	/// </summary>
	public void Fruit_Click(){
		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		CommonData.curGameName = "Fruit_Scene";
		SceneManager.LoadScene("Loading");
	}


	public void Movices_Click(){
		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		// The value defaults to "1", and Contains matches any value holding a "1" (for example
		// "10"); any other value sends the button to "Fish_Scene" instead.
		string showMovice = PlayerPrefs.GetString("showFlash", "1");
		if(showMovice.Contains("1")){
			CommonData.curGameName = "GotoMovie";
			SceneManager.LoadScene("Loading");
			
		}else{
			CommonData.curGameName = "Fish_Scene";
			SceneManager.LoadScene("Loading");
		}
		
	}

	public void House_Click(){
		CommonData.curGameName = "Frog_Scene";
		SceneManager.LoadScene("Loading");
	}

	public void Find_Abc(){
		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		CommonData.curGameName = "FindAnswer";
		SceneManager.LoadScene("Loading");
	}

	//农场动物
	public void Farm_Click(){
		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		CommonData.curGameName = "Farm_Scene";
		SceneManager.LoadScene("Loading");
	}

	public void cloth_Click(){
		CommonData.curGameName = "cloth";
		SceneManager.LoadScene("Loading");
	}

	public	void Garden_Click(){
		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		CommonData.curGameName = "Garden_Scene";
		SceneManager.LoadScene("Loading");
	}

	public	void Post_Click(){
		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		CommonData.curGameName = "Pose_Scene";
		SceneManager.LoadScene("Loading");
	}

	public	void Musical_Click(){

		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		CommonData.curGameName = "Musical_Scene";
		SceneManager.LoadScene("Loading");
	}

	public	void Gift_Click(){
		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		CommonData.curGameName = "Gift_Scene";
		SceneManager.LoadScene("Loading");
	}

	public	void FamilyAnimal_Click(){
		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		CommonData.curGameName = "Family_Animals";
		SceneManager.LoadScene("Loading");
	}

	public void LowercaseAlbum_Click(){
		CommonData.curGameName = "LowercaseAlbum";
		SceneManager.LoadScene("Loading");
	}

	public void UppercaseAlbum_Click(){
		CommonData.curGameName = "UppercaseAlbum";
		SceneManager.LoadScene("Loading");
	}

	public void NumbersAlbum_Click(){
		CommonData.curGameName = "NumbersAlbum";
		SceneManager.LoadScene("Loading");
	}

	public	void Food_Click(){
		CommonData.curGameName = "Shelf_Scene";
		SceneManager.LoadScene("Loading");
	}
	//训练水果
	public static void Train_Fruit(int type){
		PlayerPrefs.SetString("CardGame","FruitCard");
		PlayerPrefs.SetInt("ObjectNum",12);
		CommonData.curGameName = "Card_6";
		SceneManager.LoadScene("Loading");
	}

	//训练动物
	public static void Train_Animal(int type){
		PlayerPrefs.SetString("CardGame","AnimalCard");
		PlayerPrefs.SetInt("ObjectNum",20);
		CommonData.curGameName = "Card_6";
		SceneManager.LoadScene("Loading");
	}

	//训练鱼
	public static void Train_Fish(int type){
		PlayerPrefs.SetString("CardGame","FishCard");
		PlayerPrefs.SetInt("ObjectNum",10);
		CommonData.curGameName = "Card_6";
		SceneManager.LoadScene("Loading");
	}

	//训练农场动物
	public static void Train_FamilyAnimalCard(int type){
		PlayerPrefs.SetString("CardGame","FamilyAnimalCard");
		PlayerPrefs.SetInt("ObjectNum",9);
		CommonData.curGameName = "Card_6";
		SceneManager.LoadScene("Loading");
	}

	//训练花草
	public  static void Train_GardenCard(int type){
		PlayerPrefs.SetString("CardGame","PlantCard");
		PlayerPrefs.SetInt("ObjectNum",7);

		CommonData.curGameName = "Card_6";
		SceneManager.LoadScene("Loading");
	}

	//训练食物
	public static void Train_FoodCard(int type){
		PlayerPrefs.SetString("CardGame","FoodCard");
		PlayerPrefs.SetInt("ObjectNum",6);
		CommonData.curGameName = "Card_6";
		SceneManager.LoadScene("Loading");
	}

	//训练乐器
	public static void Train_MusicalCard(int type){
		PlayerPrefs.SetString("CardGame","MusicalCard");
		PlayerPrefs.SetInt("ObjectNum",5);
		CommonData.curGameName = "Card_6";
		SceneManager.LoadScene("Loading");
	}

	//训练水果
	public void Train_Fruit(){
		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		PlayerPrefs.SetString("CardGame","FruitCard");
		PlayerPrefs.SetInt("ObjectNum",12);
		CommonData.curGameName = "Card_6";
		SceneManager.LoadScene("Loading");
	}
	
	//训练动物
	public void Train_Animal(){
		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		PlayerPrefs.SetString("CardGame","AnimalCard");
		PlayerPrefs.SetInt("ObjectNum",20);
		CommonData.curGameName = "Card_6";
		SceneManager.LoadScene("Loading");
	}
	
	//训练鱼
	public void Train_Fish(){
		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		PlayerPrefs.SetString("CardGame","FishCard");
		PlayerPrefs.SetInt("ObjectNum",10);
		CommonData.curGameName = "Card_6";
		SceneManager.LoadScene("Loading");
	}
	
	//训练农场动物
	public void Train_FamilyAnimalCard(){
		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		PlayerPrefs.SetString("CardGame","FamilyAnimalCard");
		PlayerPrefs.SetInt("ObjectNum",9);
		CommonData.curGameName = "Card_6";
		SceneManager.LoadScene("Loading");
	}
	
	//训练花草
	public void Train_GardenCard(){
		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		PlayerPrefs.SetString("CardGame","PlantCard");
		PlayerPrefs.SetInt("ObjectNum",7);
		
		CommonData.curGameName = "Card_6";
		SceneManager.LoadScene("Loading");
	}
	
	//训练食物
	public void Train_FoodCard(){
		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		PlayerPrefs.SetString("CardGame","FoodCard");
		PlayerPrefs.SetInt("ObjectNum",6);
		CommonData.curGameName = "Card_6";
		SceneManager.LoadScene("Loading");
	}
	
	//训练乐器
	public void Train_MusicalCard(){
		int isLock = PlayerPrefs.GetInt("LearnLock",1);
		if(isLock==1){
			StartCoroutine(showTip());
			return;
		}
		PlayerPrefs.SetString("CardGame","MusicalCard");
		PlayerPrefs.SetInt("ObjectNum",5);
		CommonData.curGameName = "Card_6";
		SceneManager.LoadScene("Loading");
	}
	//隐私政策
	public void OnClickPrivacy(){
	
		GameObject parentObj	= GameObject.Find("BookCanvas");

		// The gate prefab is made a child of the canvas with unit scale and zero local position,
		// so it sits centred and unscaled under the canvas.
		GameObject messageObj	= Resources.Load<GameObject>("prefabs/ParentalgateUI");
		GameObject newObj 		= GameObject.Instantiate(messageObj);

		newObj.transform.parent = parentObj.transform;
		newObj.transform.localScale = Vector3.one;
		newObj.transform.localPosition = Vector3.zero;

		ParentalgateBehaviour behaviour	= newObj.GetComponent<ParentalgateBehaviour>();
		// The settings panel is built only inside the success callback, so it appears only after
		// the gate is passed; null is passed as the second callback.
		behaviour.ShowParentalgate(delegate {
			//使用Resources load设置界面
			GameObject panelObj = Resources.Load<GameObject>("Prefabs/setting/Setting");

			//创建设置页面
			GameObject go = GameObject.Instantiate(panelObj);
			go.transform.parent = parentObj.transform;
			
			// Zero offsets stretch the panel to its anchors, so a full-stretch prefab fills the
			// canvas.
			RectTransform rt = go.GetComponent<RectTransform>();
			rt.offsetMin = new Vector2(0,0);
			rt.offsetMax = new Vector2(0,0);
				rt.localScale = new Vector3(1,1,1);
		},null);
	}

	public void OnClickHelp(){
		// Runs only when CheckQQInstall reports true; then the gate must be passed before the chat
		// URL is opened through Application.OpenURL.
		if (CheckQQInstall ()) {
			GameObject parentObj = GameObject.Find("BookCanvas");
			
			GameObject messageObj = Resources.Load<GameObject>("prefabs/ParentalgateUI");
			GameObject newObj = GameObject.Instantiate(messageObj);
			
			newObj.transform.parent = parentObj.transform;
			newObj.transform.localScale = Vector3.one;
			newObj.transform.localPosition = Vector3.zero;

			//添加选择题
			ParentalgateBehaviour behaviour = newObj.GetComponent<ParentalgateBehaviour>();
			behaviour.ShowParentalgate (delegate {
				String qq = "1234567890";
				String url = "mqq://im/chat?chat_type=wpa&uin=" + qq + "& version=1&src_type=web";
				Application.OpenURL(url);
			}, null);


		} else {
			// Otherwise a message box prefab is shown under the canvas with a fixed centred text
			// and no callbacks.
			GameObject parentObj= GameObject.Find("BookCanvas");
			
			GameObject messageObj = Resources.Load<GameObject>("prefabs/PanelMessage");
			GameObject newObj = GameObject.Instantiate(messageObj);
			
			newObj.transform.parent = parentObj.transform;
			newObj.transform.localScale = Vector3.one;
			newObj.transform.localPosition = Vector3.zero;
			MessageBoxBehaviour behaviour = newObj.GetComponent<MessageBoxBehaviour>();
			behaviour.ShowMsgBox ("您需要先安装QQ后，才能跟客服QQ进行聊天",null, TextAnchor.MiddleCenter ,null,null);
		}
	}

	/// <summary>
	/// Asks the current Android activity through its isQQClientAvailable method; this needs the
	/// Android player and an activity that defines that method.
	/// </summary>
	bool CheckQQInstall(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		return jo.Call<bool>("isQQClientAvailable");
	}

	void ShowPrivacy(){

		// GetInt with no default returns 0 for a missing key, so the privacy panel is created
		// unless the flag is exactly 1.
		int isAgree = PlayerPrefs.GetInt("UserDefaultKey_AgreePrivacy");
		if(isAgree==1){
			return;
		}

		//使用Resources load弹窗
		GameObject panelObj = Resources.Load<GameObject>("prefabs/main/PanelPrivacy");
		
		//创建在窗口弹窗
		GameObject go = GameObject.Instantiate(panelObj);
		go.transform.parent = GameObject.Find("BookCanvas").transform;
		RectTransform rt = go.GetComponent<RectTransform>();
		rt.offsetMin = new Vector2(0,0);
		rt.offsetMax = new Vector2(0,0);
		rt.localScale = new Vector3(1,1,1);
	}

	/*
	 * 捣蛋鬼汉字学堂
	 * */
	public void GotoChineseWord(){
		// Each of these three methods calls a no-argument method by name on the current Android
		// activity; the buttons that use them are shown only when StopNewApp is "1".
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("GoToChineseWord");	
	}
	public void GotoEnglish(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("GoToEnglish");
	}
	public void GotoMath(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("GotoMath");
	}
}
