/*
 * Button handler that sets the shared game name to the book scene and then loads the Loading scene
 * from a started coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Retrun_Main : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

    IEnumerator GoBackMain()
    {
        CommonData.curGameName = "BookScene";
        SceneManager.LoadScene("Loading");
        yield return null;
    }

    public void Click()
    {
        StartCoroutine(GoBackMain());
    }
}
