/*
 * Shows a sequence of logos on this renderer, each fading in, holding and fading out on a
 * countdown timer, then loads scene 1 after the last one. Awake sets the statistics file path,
 * forces landscape and scales the camera and chamoline to the screen. Update runs the timer,
 * applies taps and keeps the screen orientation following the device.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoLoader : MonoBehaviour {
	public bool lastStop = true;
	public float displayTime = 2f;
	public float fadeTime = 1f;
	public float minFadeTime = 0.5f;
	public Texture[] logos;
	public Color[] colors;
	public Camera ortoCamera;
	public bool fadeInFirst;

	private float _time;
	private int _curTexture;
	private bool _clickFlag;
    public GameObject chamoline;
	
	public void Awake () {
		DataManager.Instance.path = System.IO.Path.Combine(Application.persistentDataPath, "ApplicationStatistics.json");

        if (Input.deviceOrientation != DeviceOrientation.LandscapeRight && Input.deviceOrientation != DeviceOrientation.LandscapeLeft)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
        else {
            Screen.orientation = (ScreenOrientation)Input.deviceOrientation;
        }
     

		_curTexture = 0;
		this.GetComponent<Renderer>().material.mainTexture = logos[_curTexture];
		this.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, 0.75f);
		transform.position += Vector3.up * (3.84f - ortoCamera.orthographicSize);
		if (fadeInFirst) {
			// With fadeTime 1 and displayTime 2 the timer starts at 4, so the first second fades
			// in from alpha 0; without fade-in it starts at 3 and skips that phase.
			_time = fadeTime * 2 + displayTime;
			this.GetComponent<Renderer>().material.color = new Color(0.5f, 0.5f, 0.5f, 0.0f);
		}
		else {
			_time = fadeTime + displayTime;
			this.GetComponent<Renderer>().material.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		}

		ortoCamera.backgroundColor = colors[_curTexture];
		int min = Mathf.Min (Screen.width, Screen.height);
		int max = Mathf.Max (Screen.width, Screen.height);
	
		// On a 1920x1080 screen the size is scaled by (1024/1920)*(1080/768), which is 0.75.
		ortoCamera.orthographicSize *= ( 1024f / max ) * ( min / 768f );
        if ((float)max / min > 1.35f) {
            chamoline.transform.position = -Vector3.up * 2.3f * (ortoCamera.orthographicSize / 3.2f);
            chamoline.transform.localScale *= ortoCamera.orthographicSize / 3.2f;
        } else {
            chamoline.transform.position = -Vector3.up * 2.3f * (ortoCamera.orthographicSize / 3.84f);
            chamoline.transform.localScale *= ortoCamera.orthographicSize / 3.84f;
        }
	}


	public void Update () {
		if (_clickFlag) {
			Click();
		}

		InputUpdate();

		_time -= Time.deltaTime;
		if (_time > fadeTime + displayTime) {
			this.GetComponent<Renderer>().material.color = new Color(0.5f, 0.5f, 0.5f, 1.0f * ((fadeTime * 2 + displayTime - _time) / fadeTime));
		}
		else if (_time > fadeTime) {
			// With lastStop the scene load starts as soon as the last logo is fully shown rather
			// than after it fades out. Load disables this component, so Update stops after that
			// frame.
			if (_curTexture == logos.Length - 1 && lastStop) {
				Load();
			}
			this.GetComponent<Renderer>().material.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		}
		else if (_time > 0f) {
			this.GetComponent<Renderer>().material.color = new Color(0.5f, 0.5f, 0.5f, 1.0f * (_time / fadeTime));
		}
		else {
			if (_curTexture == logos.Length - 1) {
				Load();
			}
			else {
				_curTexture += 1;
				this.GetComponent<Renderer>().material.mainTexture = logos[_curTexture];
				_time = fadeTime * 2 + displayTime;
				ortoCamera.backgroundColor = colors[_curTexture];
			}
		}
		if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight){
			if((int)Screen.orientation!=(int)Input.deviceOrientation){
				Screen.orientation=(ScreenOrientation)Input.deviceOrientation;
			}
		}

	}

	private void Click() {
		// A tap that returns early leaves _clickFlag set, so it is tried again each frame until it
		// can act. Taps are also ignored during the first minFadeTime of each logo.
		if (_curTexture == logos.Length - 1 && lastStop) {
			return;
		}

		if (_time > fadeTime * 2f + displayTime - minFadeTime) {
			return;
		}

		if (_time > fadeTime + displayTime) {
			// A tap during fade-in mirrors the elapsed fade into the fade-out. At 0.7 s into a 1 s
			// fade-in, _time is 3.3 and becomes 0.7, so the fade-out starts at the same alpha of
			// 0.7.
			_time = (fadeTime * 2 + displayTime) - _time;
			_clickFlag = false;
		}
		else if (_time > fadeTime) {
			_time = fadeTime;
			_clickFlag = false;
		}
	}

	private void InputUpdate() {
		if (Input.GetMouseButtonDown(0)) {
			_clickFlag = true;
		}
	}

	void Load() {
		chamoline.SetActive(true);
		enabled = false;
		SceneManager.LoadSceneAsync(1);
	}
}
