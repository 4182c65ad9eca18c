/*
 * ShowParentalgate keeps both callbacks and asks for the product of two factors from 2 to 9, since
 * Range excludes 10 for ints. Answers therefore run from 4 to 81. OnAnswer calls onPass for the
 * right number and otherwise onCancel, then destroys the gate either way.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ParentalgateBehaviour : MonoBehaviour {
	public Text question;

	private int answer;
	private Action onPass;
	private Action onCancel;

	//家长验证：两个一位数相乘
	public void ShowParentalgate(Action onPass, Action onCancel){
		this.onPass = onPass;
		this.onCancel = onCancel;

		int a = UnityEngine.Random.Range(2, 10);
		int b = UnityEngine.Random.Range(2, 10);
		answer = a * b;
		question.text = a + " x " + b + " = ?";
	}

	//按钮回调，传入输入的答案
	public void OnAnswer(string value){
		int number;
		if(int.TryParse(value, out number) && number == answer){
			onPass();
		}else if(onCancel != null){
			onCancel();
		}
		Destroy(gameObject);
	}
}
