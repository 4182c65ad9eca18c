/*
 * Moves a character left and right along a corridor in response to mouse presses. If a press's ray
 * hits a collider, it instead walks the character into the room in front of that object. Each
 * frame, Update runs one of two modes. The auto-action state machine runs while autoAction is
 * non-zero and no manual turn is in progress. Otherwise the manual mode turns the character toward
 * the pressed half of the screen and walks it there. The room number is worked out from the x
 * position twice: modulo FloorControl.MODEL_NUM for "Msg_OpenDoor", and modulo levelCount in
 * GoLevel for "Msg_EnterLevel".
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
	/// <summary>
	/// GoLevel wraps positions into 1..levelCount, with a remainder of 0 mapped to levelCount
	/// itself.
	/// </summary>
	static int levelCount = 16;//当前地图的可玩关卡数
	/// <summary>
	/// None is 0 and every other step is positive, so `autoAction &gt; 0` tests for any auto step.
	/// The steps are taken in declaration order.
	/// </summary>
	enum AutoActionName
	{
		None = 0,
		Start,
		Rotateing,
		Walk,
		RotateDoor,
		OpenDoor,
		WalkToDoor,
		ChangeScene,
		KeepMove,
		Complete,
	}
	
	enum FaceToStatus
	{
		Right = 0,
		Left = 1,
	}
	
	enum MouseStatus
	{
		Idle = 0,
		Down = 1,
		Up = 2,
	}

	private Animator anim;
	/// <summary>
	/// First waypoint: the clicked object's x at the character's current depth, so the character
	/// walks sideways along the corridor.
	/// </summary>
	private Vector3 targetPositionStep1 = Vector3.zero;
	/// <summary>
	/// Final point: the object's x at z 5. The character walks toward it through the door.
	/// </summary>
	private Vector3 targetPosition = Vector3.zero;
	private AudioSource audioPlayerBg; //背景音乐谱
	public AudioClip au_bg;
	/// <summary>
	/// Set on every press by ClickLeftScreen and chooses the manual turn direction.
	/// </summary>
	private bool clickLeft = false;
	private FaceToStatus faceTo = FaceToStatus.Right;
	/// <summary>
	/// True while a manual turn is unfinished. It holds off the auto mode and keeps the turn going
	/// after the button is released.
	/// </summary>
	private bool rotateIng = false;
	private AutoActionName autoAction = AutoActionName.None;
	/// <summary>
	/// Side the character faced when the auto walk began. RotateDoor uses it to choose which way to
	/// turn toward yaw 0.
	/// </summary>
	private FaceToStatus autoActionFaceTo;
	
	float walkSpeed = 4f;
	float rotateSpeed = 4f;
	float enterDoorSpeed = 1.5f;
	private MouseStatus mouseStatus = MouseStatus.Idle;
	/// <summary>
	/// 初始化背景音乐
	/// </summary>
	private void initAudio()
	{
		audioPlayerBg = GameObject.Find("AudioPlayer").GetComponent<AudioSource>();
	}

	void Start ()
	{
		autoAction = AutoActionName.None;
		anim = GetComponent<Animator>();
		mouseStatus = MouseStatus.Idle;
		initAudio();
		PlayCustomAudioBg(au_bg, true);
	}
	
	//销毁时触发
	void OnDestroy()
	{
	}

	void Update ()
	{
		//鼠标按下
		if (Input.GetMouseButtonDown(0))
		{
			clickLeft = ClickLeftScreen();
			mouseStatus = MouseStatus.Down;
			anim.SetBool("walk",true);

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo;
			if(Physics.Raycast (ray,out hitInfo))
			{
				//点击的物体名字：合成id 1_1～4_4
				GameObject hitGameObj = hitInfo.collider.gameObject;
				// The x comes from the hit collider's parent, not from the collider itself.
				Vector3 obj = hitGameObj.transform.parent.position;
				
				targetPosition = new Vector3(obj.x,0,5);
				targetPositionStep1 = new Vector3(obj.x,0,transform.position.z);
				autoAction = AutoActionName.Start;
			} else {
				// A press that hits nothing cancels an auto walk only during Start or Walk. Later
				// steps run to the end.
				if (autoAction == AutoActionName.Start || autoAction == AutoActionName.Walk)
				{
					autoAction = AutoActionName.None;
				}
			}
		} else if (Input.GetMouseButtonUp(0)) {
			mouseStatus = MouseStatus.Up;
		}
		
		//自动走到指定物体前操作
		if (autoAction > 0 && !rotateIng) {
			Vector3 curPos_auto = transform.position;
			//自动模式转向
			if (autoAction == AutoActionName.Start || autoAction == AutoActionName.Rotateing)
			{
				// Yaw 270 faces left and yaw 90 faces right. rotateSpeed * 90 turns 360 degrees
				// per second.
				if (targetPosition.x < curPos_auto.x) {
					if (transform.localRotation.eulerAngles.y < 270f)
					{
						transform.Rotate(new Vector3(0, rotateSpeed * Time.deltaTime * 90f, 0),Space.Self);
						autoAction = AutoActionName.Rotateing;
					}
					
					// Checked in the same frame as the turn, so an overshoot past 270 is clamped
					// at once and Walk can begin in that frame.
					if (transform.localRotation.eulerAngles.y >= 270f)
					{
						SetRotationY(270f);
						autoActionFaceTo = FaceToStatus.Left;
						autoAction = AutoActionName.Walk;
					}
				} else {
					if (transform.localRotation.eulerAngles.y > 90f)
					{
						transform.Rotate(new Vector3(0, rotateSpeed * Time.deltaTime * -90f, 0),Space.Self);
						autoAction = AutoActionName.Rotateing;
					}
					if (transform.localRotation.eulerAngles.y <= 90f)
					{
						SetRotationY(90f);
						autoActionFaceTo = FaceToStatus.Right;
						autoAction = AutoActionName.Walk;
					}
				}
				
			}
			
			//走到靠近门口的侧面
			if (autoAction == AutoActionName.Walk)
			{
				// The walk ends once the character is within 0.1 units of the waypoint.
				if (Vector3.Distance(curPos_auto,targetPositionStep1) > 0.1f)
				{
					Vector3 dirStep1 = targetPositionStep1 - curPos_auto;
					dirStep1.Normalize();
					transform.Translate(dirStep1.x*walkSpeed*Time.deltaTime,dirStep1.y*walkSpeed*Time.deltaTime,dirStep1.z*walkSpeed*Time.deltaTime,Space.World);
				} else {
					autoAction = AutoActionName.RotateDoor;
				}
			}
			
			//走到靠近门前侧面后旋转正对门
			if (autoAction == AutoActionName.RotateDoor)
			{
				if (autoActionFaceTo == FaceToStatus.Left)
				{
					// eulerAngles.y is reported in [0, 360). Turning past 360 therefore wraps to a
					// small angle, which the `< 180f` test below catches.
					if (transform.localRotation.eulerAngles.y < 360f && transform.localRotation.eulerAngles.y > 180f)
					{
						transform.Rotate(new Vector3(0, rotateSpeed * Time.deltaTime * 90f, 0),Space.Self);
					}
					
					if ((transform.localRotation.eulerAngles.y >= 360f) || (transform.localRotation.eulerAngles.y < 180f))
					{
						SetRotationY(360f);
						autoAction = AutoActionName.OpenDoor;
					}
				} else {
					if (transform.localRotation.eulerAngles.y > 0f && transform.localRotation.eulerAngles.y < 180f)
					{
						transform.Rotate(new Vector3(0, rotateSpeed * Time.deltaTime * -90f, 0),Space.Self);
					}
					
					// Turning below 0 wraps to just under 360, which the `> 180f` test catches.
					// Both branches end facing yaw 0, toward the door.
					if ((transform.localRotation.eulerAngles.y <= 0f) || (transform.localRotation.eulerAngles.y > 180f))
					{
						SetRotationY(0f);
						autoAction = AutoActionName.OpenDoor;
					}
				}
			}
			
			//对门发送打开动作消息
			if (autoAction == AutoActionName.OpenDoor)
			{
				//根据当前角色的X坐标算出当前处在的room，前区间是负数，后区间是正数
				int roomIndex;
				// The 6.4 shift moves x away from zero before the (int) cast truncates. For a
				// MODEL_NUM of 4, a count of -1 gives (4 - 1 % 4) % 4 = 3, so negative positions
				// wrap back through the same room models.
				if (curPos_auto.x >= 0) {
					int roomCountIndex = (int)((curPos_auto.x + 6.4)/FloorControl.WIDTH);
					roomIndex = roomCountIndex % FloorControl.MODEL_NUM;
				} else {
					int roomCountIndex = (int)((curPos_auto.x - 6.4)/FloorControl.WIDTH);
					roomIndex = (FloorControl.MODEL_NUM - (Mathf.Abs(roomCountIndex) % FloorControl.MODEL_NUM)) % FloorControl.MODEL_NUM;
				}
				Messenger<int>.Broadcast("Msg_OpenDoor",roomIndex);
				autoAction = AutoActionName.WalkToDoor;
			}

			//走进门
			if (autoAction == AutoActionName.WalkToDoor)
			{
				// Walks toward targetPosition at the slower enterDoorSpeed until z reaches 1.
				if (curPos_auto.z < 1f)
				{
					Vector3 dirStep1 = targetPosition - curPos_auto;
					dirStep1.Normalize();
					transform.Translate(dirStep1.x*enterDoorSpeed*Time.deltaTime,dirStep1.y*enterDoorSpeed*Time.deltaTime,dirStep1.z*enterDoorSpeed*Time.deltaTime,Space.World);
				} else {
					autoAction = AutoActionName.ChangeScene;
				}
			}
			
			//切换场景
			if (autoAction == AutoActionName.ChangeScene)
			{
				//第一组是room0~room3，此组编号index 1~16取模是0
				GoLevel();
				autoAction = AutoActionName.KeepMove;
			}

			//继续走到背景走道上
			if (autoAction == AutoActionName.KeepMove)
			{
				if (curPos_auto.z < 5f)
				{
					Vector3 dirStep1 = targetPosition - curPos_auto;
					dirStep1.Normalize();
					transform.Translate(dirStep1.x*enterDoorSpeed*Time.deltaTime,dirStep1.y*enterDoorSpeed*Time.deltaTime,dirStep1.z*enterDoorSpeed*Time.deltaTime,Space.World);
				} else {
					autoAction = AutoActionName.Complete;
				}
			}
		//主角手动移动
		} else {
			// Runs while the button is held or a turn is unfinished, so a turn begun by a short
			// tap still completes after release.
			if (mouseStatus == MouseStatus.Down 
			    || rotateIng)
			{	
				if (clickLeft)
				{
					//左移
					if (transform.localRotation.eulerAngles.y < 270f)
					{
						rotateIng = true;
						transform.Rotate(new Vector3(0, rotateSpeed * Time.deltaTime * 90f, 0),Space.Self);
					}
					
					if (transform.localRotation.eulerAngles.y >= 270f)
					{
						rotateIng = false;
						SetRotationY(270f);
						if(mouseStatus != MouseStatus.Down)
						{
							anim.SetBool("walk",false);
						} else {
							// Moves along local forward. With yaw fixed at 270 or 90, that is
							// world -x or +x.
							transform.Translate(Vector3.forward * walkSpeed * Time.deltaTime);
						}
					}
				} else {
					//右移
					if (transform.localRotation.eulerAngles.y > 90f)
					{
						rotateIng = true;
						transform.Rotate(new Vector3(0, rotateSpeed * Time.deltaTime * -90f, 0),Space.World);
					}
					if (transform.localRotation.eulerAngles.y <= 90f)
					{
						rotateIng = false;
						SetRotationY(90f);
						if(mouseStatus != MouseStatus.Down)
						{
							anim.SetBool("walk",false);
						} else {
							transform.Translate(Vector3.forward * walkSpeed * Time.deltaTime);
						}
					}
				}
			} else if (mouseStatus == MouseStatus.Up && !rotateIng) {
				anim.SetBool("walk",false);
			}
			// Up lasts one frame, so the walk animation is stopped only once per release.
			if (mouseStatus == MouseStatus.Up)
			{
				mouseStatus = MouseStatus.Idle;
			}
		}
	}
	
	/// <summary>
	/// Changes only the y of the local Euler angles and keeps x and z as they are.
	/// </summary>
	private void SetRotationY(float value)
	{
		Vector3 curRotation = transform.localEulerAngles;
		if(curRotation.y != value)
		{
			curRotation.y = value;
			transform.localEulerAngles = curRotation;
		}
	}

	private bool ClickLeftScreen()
	{
		Vector3 mPosi = Vector3.zero;
		//the code is mobile platform
		if (Application.isMobilePlatform)
		{
			// On mobile with no touches, mPosi stays at zero and the result is "left".
			if(Input.touchCount!=0)
			{
				mPosi=Input.GetTouch (0).position;
			}
		}
		//the code is PC platform
		else
		{
			mPosi = Input.mousePosition;
		}
		if (mPosi.x < (Screen.width * 0.5f))
		{
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// 点击小门，根据玩家当前坐标进入对应关卡
	/// </summary>
	private void GoLevel()
	{
		//第一组是room0~room3，此组编号index 1~16取模是0
		int roomIndex = 0;
		
		Vector3 curPos = transform.position;
		// With levelCount 16, a count of 1 gives 16 - 1 = 15, and a count of 16 gives remainder 0,
		// so the index is 16.
		if (curPos.x < 0) {
			int roomCountIndex = (int)((curPos.x - 6.4)/FloorControl.WIDTH);
			roomCountIndex = Mathf.Abs(roomCountIndex);
			int roomCountIndexMode;
			if (roomCountIndex >= levelCount) {
				roomCountIndexMode = roomCountIndex % levelCount;
			} else {
				roomCountIndexMode = roomCountIndex;
			}
			roomIndex = levelCount - roomCountIndexMode;
		} else {
			// On this side, x counts of 0, 16, 32 and so on give 0, which the check below turns
			// into levelCount.
			roomIndex = (int)((curPos.x + 6.4)/FloorControl.WIDTH) % levelCount;
		}

		if (roomIndex == 0) {
			roomIndex = levelCount;
		}
		Debug.Log("进入关卡"+roomIndex);
		Messenger<int>.Broadcast("Msg_EnterLevel",roomIndex);
	}

	/// <summary>
	/// Sets loop after Play, at half volume.
	/// </summary>
	private void PlayCustomAudioBg(AudioClip clip, bool isLoop)
	{
		audioPlayerBg.clip = clip;
		audioPlayerBg.Play();
		audioPlayerBg.loop = isLoop;
		audioPlayerBg.volume = 0.5f;
	}
}
