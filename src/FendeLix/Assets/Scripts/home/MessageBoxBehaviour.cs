/*
 * ShowMsgBox fills in the text and keeps onOk. OnClose runs onOk, if there is one, and then
 * destroys the dialog object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MessageBoxBehaviour : MonoBehaviour {
	public Text message;

	private Action onOk;

	public void ShowMsgBox(string msg, string title, TextAnchor alignment, Action onOk, Action onCancel){
		this.onOk = onOk;
		message.text = msg;
		message.alignment = alignment;
	}

	//按钮回调，关闭弹窗
	public void OnClose(){
		if(onOk != null){
			onOk();
		}
		Destroy(gameObject);
	}
}
