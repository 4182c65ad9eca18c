/*
 * Keeps one floor tile near the camera for endless scrolling. When the tile is more than half of
 * WIDTH times MODEL_NUM behind or ahead of the camera, it jumps by that full span, and its
 * thumbnail texture is recomputed from its new x. A "Msg_OpenDoor" message opens the door
 * animation on the tile named "Floor" plus the index.
 */
using UnityEngine;
using UnityEngine.UI;

#region 处理地面的移动，接受Animator的事件
public class FloorControl : MonoBehaviour {
	
	public GameObject levelThumb;
	public GameObject levelNum;
	public Texture[] arrTexture;
	
	public static float WIDTH = 12.8f;			// 每种动物图片的宽度
	public static int MODEL_NUM = 3;			// 每种动物出现的最大个数
	
	int textureNum;
	GameObject main_camera;
	Animator anim;
	
	bool changeTexture = false;
	
	void Start () {
		changeTexture = false;
		
		main_camera = GameObject.FindGameObjectWithTag("MainCamera");
		anim = GetComponent<Animator>();
		
		Messenger<int>.AddListener ("Msg_OpenDoor", OpenDoor);

		textureNum = arrTexture.Length;

		// 初始化时期被动物展示门遮住的动物
		int textureIndex = (int)((transform.position.x + 6.4) / WIDTH);

		SetThumb (textureIndex);
 	}

	void OpenDoor(int index) {
		string doorName = "Floor" + index;

		if (transform.gameObject.name == doorName) {
			// 播放门的动画
			anim.SetBool ("open", true);
		}
	}

	void OnDestroy() {
		Messenger<int>.RemoveListener ("Msg_OpenDoor", OpenDoor);
	}
	
	void Update () {
		// With WIDTH 12.8 and MODEL_NUM 3 the span is 38.4, so a tile wraps once it is more than
		// 19.2 from the camera.
		float total_width = WIDTH * MODEL_NUM;
	
		Vector3 self_pos = transform.position;
		Vector3 cam_pos = main_camera.transform.position;

		// 无限滚动
		// left move
		if (self_pos.x + (total_width / 2) < cam_pos.x) {
			self_pos.x += total_width;
			transform.position = self_pos;
			changeTexture = true;
		}
		
		// right move
		if (cam_pos.x < self_pos.x - (total_width / 2)) {
			self_pos.x -= total_width;
			transform.position = self_pos;
			changeTexture = true;
		}

		// 刷新显示贴图
		if (changeTexture) {
			int textureIndex = 0;
		
			if (self_pos.x < 0) {
				// The negative side counts sections leftward, and the int cast truncates toward
				// zero. Example with 4 textures at x -12.8: -19.2/12.8 = -1.5 becomes -1, its
				// absolute value is 1, so the index is 3 and arrTexture[2] is shown.
				int self_x = (int) ((self_pos.x - 6.4) / WIDTH);

				self_x = Mathf.Abs (self_x);

				int self_y;
				if (self_x >= textureNum) 
					self_y = self_x % textureNum;
				else 
					self_y = self_x;
				
				textureIndex = textureNum - self_y;
			} else {
				// Example with 4 textures at x 12.8: 19.2/12.8 = 1.5, which stays 1.5 after mod 4
				// and casts to 1, so arrTexture[0] is shown.
				textureIndex = (int) ((self_pos.x + 6.4) / WIDTH % textureNum);
			}

			SetThumb (textureIndex);

			changeTexture = false;
		}
	}
	
	void SetThumb(int index) {
		if (levelThumb != null) {
			Material material = levelThumb.GetComponent<Renderer>().material;
			Material num_material = levelNum.GetComponent<Renderer>().material;
			Texture texture;

			// Index 0 wraps to the last texture, and any other index k shows arrTexture[k-1], so
			// valid indices run from 0 to textureNum. Both renderers get the same texture.
			if (index == 0) {
				texture = arrTexture [textureNum - 1];
			} else {
				texture = arrTexture [index - 1];
			}

			material.mainTexture = texture;
			num_material.mainTexture = texture;
		}
	}
}

#endregion
