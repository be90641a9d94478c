/*
 * Drives the menu and AR-scene interface and the narration for the tracked model. In the "Menu"
 * scene, Start shows the company screen for six seconds before the menu. It skips that screen when
 * the "Homeclick" preference is "Yes", which Home stores before loading scene 0. Outside the menu,
 * Awake takes EveryplayTest from the "EventSystem" object, so the tracking and button-refresh
 * methods depend on running in an AR scene. The "checksound" preference holds the sound choice,
 * with 1 meaning volume 0. Flag and Restart move and replay the Controller's current model
 * directly.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIHandler : MonoBehaviour
{
	public bool Dontmove = false;
	Controller controller;
	EveryplayTest everyplayTest;
	bool isObjTrue = false;
	/// <summary>
	/// Toggled by Speak; while true, Flag stops the narration instead of resetting the model.
	/// </summary>
	public bool isSpeakOff = false;
	bool isFlag_PNL = false;
	public bool isHomeBack = false;
	public bool isAppStart = false;
	public bool isOnced = false;
	public bool isVideoRecording = false;

	public GameObject marker_IMG;
	public GameObject speak_ON_BTN;
	public GameObject speak_OFF_BTN;
	public GameObject wild_Animals_LoadingScreen;
	public GameObject audio;


	// For Everyplay :: RECORDING FEATURE
	public GameObject videoRecordingStart;
	public GameObject videoRecordingStop;
	public GameObject videoRecordingIndicator;

	public string namee;
	public GameObject companyscreen, gamescreen, menu;
	public GameObject exitButton, homeButton;
	/// <summary>
	/// Start sets this to false, and Restart mutes the controller's audio source only when it is
	/// true.
	/// </summary>
	bool soudcheck = false;

	void Start ()
	{
		soudcheck = false;
		Debug.Log("Start CAll....");
		if (Application.loadedLevelName.Equals("Menu"))
		{
			// Home stores "Yes" here, so returning from an AR scene shows the menu without the
			// company screen.
			if(PlayerPrefs.GetString("Homeclick")!= "Yes")
			{
				StartCoroutine(waitforcompany());
			}
			else
			{
				StartCoroutine(waitforcompany2());
			}
		}
		// Any value other than 1 gives full volume, including an unset key, which reads as 0.
		if(PlayerPrefs.GetInt("checksound")==1)
		{
			audio.GetComponent<AudioSource>().volume = 0f;
		}
		else
		{
			audio.GetComponent<AudioSource>().volume = 1f;
		}
		controller = FindObjectOfType<Controller>();
		// Flag later replaces this with the pressed flag's object name; it names the Resources
		// folder clips load from.
		namee = "Hebrew";
		isObjTrue = false;
		isFlag_PNL = false;
	}

	private void Awake()
	{
		// everyplayTest is assigned only outside Menu; marking recording as stopped makes
		// ObjTrueFalse show the start button rather than the stop button and indicator.
		if(Application.loadedLevelName != "Menu")
		{
			everyplayTest = GameObject.Find ("EventSystem").GetComponent<EveryplayTest>();
			everyplayTest.isVideoRecording = false;
			Debug.Log("everplaytest" + everyplayTest.isVideoRecording);
		}

	}
	IEnumerator waitforcompany()
	{
		companyscreen.SetActive(true);
		yield return new WaitForSeconds(6);
		menu.SetActive(true);
		companyscreen.SetActive(false);
		exitButton.SetActive(true);
	}
	IEnumerator waitforcompany2()
	{
		yield return new WaitForSeconds(0);
		menu.SetActive(true);
		exitButton.SetActive(true);
	}

	public void Home()
	{
		// Lets the next Menu Start skip the company screen; recording is stopped before scene 0
		// loads.
		PlayerPrefs.SetString("Homeclick","Yes");
		everyplayTest.RecordVideoStop();
		Application.LoadLevel(0);
	}

	public void AfterUIClickEventSystemFalse()
	{
	}

	public void StartApp(string AnimalTypeName)
	{
		Debug.Log(AnimalTypeName);

		// Only "Birds" and "Wild" show the loading screen; "Sea" and unknown names skip it, but
		// every name is still stored and loaded as a scene.
		switch(AnimalTypeName)
		{
		case "Birds":
			wild_Animals_LoadingScreen.SetActive(true);
			break;
		case "Wild":
			wild_Animals_LoadingScreen.SetActive(true);
			break;
		case "Sea":
			break;
		default:
			Debug.Log("Invalid...");
			break;
		}
		Debug.Log("Start");
		PlayerPrefs.SetString("AnimaltypenName",AnimalTypeName);
		Application.LoadLevel(AnimalTypeName);
	}

	public void TrackFound()
	{
		// The flag is set before the refresh so buttons appear and the marker hint hides;
		// EnableRecord then repeats the recording-button rules.
		isObjTrue = true;
		ObjTrueFalse();
		EnableRecord();
	}

	public void TrackLost()
	{
		// Losing the target also clears isFlag_PNL.
		isFlag_PNL = false;
		isObjTrue = false;
		ObjTrueFalse();
	}

	public void ObjTrueFalse()
	{
		// When muted (checksound 1), only the OFF button follows tracking; otherwise the ON button
		// does, if assigned.
		if(PlayerPrefs.GetInt("checksound")==1)
		{
			speak_OFF_BTN.SetActive (isObjTrue);
		}
		else if (speak_ON_BTN)
		{
			speak_ON_BTN.SetActive(isObjTrue);
		}

		if (marker_IMG.gameObject != null)
		{
			// The marker hint shows only while nothing is tracked.
			marker_IMG.SetActive (!isObjTrue);
		}

		// The start button follows tracking only while not recording, and the stop button and
		// indicator only while recording. For example, a loss mid-recording hides the stop button
		// and indicator and leaves the start button as it was.
		if (!everyplayTest.isVideoRecording && videoRecordingStart.gameObject != null)
		{
			videoRecordingStart.SetActive(isObjTrue);
		}

		if (everyplayTest.isVideoRecording)
		{
			if (videoRecordingStop.gameObject != null)
			{
				videoRecordingStop.SetActive(isObjTrue);
			}

			if (videoRecordingIndicator.gameObject != null)
			{
				videoRecordingIndicator.SetActive(isObjTrue);
			}
		}
	}
	public void Enable_Disable_Btn(bool j)
	{

		// Sets both speak buttons and the start button to j, ignoring the sound preference and
		// recording state.
		speak_OFF_BTN.SetActive (j);
		speak_ON_BTN.SetActive(j);
		videoRecordingStart.SetActive (j);
	}

	public void EnableRecord()
	{
		// Uses the same recording rules as ObjTrueFalse, without touching the speak buttons or the
		// marker.
		if (!everyplayTest.isVideoRecording && videoRecordingStart.gameObject != null)
		{
			videoRecordingStart.SetActive(isObjTrue);
		}
		
		if (everyplayTest.isVideoRecording)
		{
			if (videoRecordingStop.gameObject != null)
			{
				videoRecordingStop.SetActive(isObjTrue);
			}
			
			if (videoRecordingIndicator.gameObject != null)
			{
				videoRecordingIndicator.SetActive(isObjTrue);
			}
		}
	}

	public void volumeON()
	{
		// volumeON mutes: it sets volume 0 and stores 1, the value Start and ObjTrueFalse read as
		// muted.
		audio.GetComponent<AudioSource>().volume = 0f;
		PlayerPrefs.SetInt("checksound",1);
	}

	public void volumeOFF()
	{
		audio.GetComponent<AudioSource>().volume = 1f;
		PlayerPrefs.SetInt("checksound",0);
	}

	public void Speak()
	{
		isSpeakOff = !isSpeakOff;

		// Exchanges the two buttons' sprites, so two calls restore the original icons.
		Sprite temSprite = speak_OFF_BTN.GetComponent<Image>().sprite; 
		speak_OFF_BTN.GetComponent<Image>().sprite = speak_ON_BTN.GetComponent<Image>().sprite;
		speak_ON_BTN.GetComponent<Image>().sprite = temSprite;
	}

	public void Flag(GameObject obj)
	{
		// For example, an object named "Hebrew" with model "Lion" loads "Hebrew/Lion"; if no such
		// clip exists, the clip becomes null.
		namee = obj.name;

		AudioClip temClip = Resources.Load(namee +"/"+ controller.lastModel.name) as AudioClip;
		audio.GetComponent<AudioSource>().clip = temClip;


		if (!isSpeakOff)
		{
			// The agent is cleared and disabled while the transform is set to the start pose, then
			// re-enabled with that same point as its destination.
			controller.agent.ResetPath();
			controller.agent.enabled = false;
			controller.lastModel.transform.position = new Vector3 (0, 0, 0.1f);
			controller.lastModel.transform.eulerAngles = new Vector3 (0, 180, 0);
			controller.lastModel.transform.localScale = new Vector3 (1, 1, 1);
			controller.isMovePlayer = false;
			controller.lastModel.transform.GetChild (0).gameObject.SetActive (true);

			audio.GetComponent<AudioSource>().Play ();
			controller.agent.enabled = true;
			controller.agent.SetDestination (new Vector3 (0, 0, 0.1f));
			controller.agent.Resume();
			// "Idel" is replayed 0.2 seconds later through wait; length_sound is read from
			// controller.audioSource's clip, not from the audio object played above.
			Invoke("wait",0.2f);
			controller.isAnimationChange=false;
			controller.length_sound = controller.audioSource.GetComponent<AudioSource> ().clip.length;
		}

		else
		{
			// With speaking off, length_sound becomes 0 and isAnimationChange is set rather than
			// cleared.
			audio.GetComponent<AudioSource>().Stop ();
			controller.length_sound = 0f;
			controller.isAnimationChange = true;
		}


	}

	public void Flag_Panel_Active()
	{

	}

	public void Restart ()
	{
		// Resets the model like Flag, but also sets agent.nextPosition and restarts
		// controller.audioSource.
		controller.animatorController.Play ("Idel", 0, 0.0f);
		Invoke("wait",0.1f);
		controller.agent.ResetPath ();
		controller.agent.enabled = false;
		controller.lastModel.transform.position = new Vector3 (0, 0, 0.1f);
		controller.lastModel.transform.eulerAngles = new Vector3 (0, 180, 0);
		controller.lastModel.transform.localScale = new Vector3 (1, 1, 1);
		controller.agent.nextPosition = new Vector3 (0, 0, 0.1f);
		controller.isMovePlayer = false;
		// Zeroing first sets playback time to 0; length_sound is then reassigned the full clip
		// length.
		controller.length_sound = 0;
		controller.audioSource.GetComponent<AudioSource>().time = controller.length_sound;
		controller.length_sound = controller.audioSource.GetComponent<AudioSource> ().clip.length;
		controller.lastModel.transform.GetChild (0).gameObject.SetActive (true);
		controller.audioSource.GetComponent<AudioSource>().Stop ();
		controller.audioSource.GetComponent<AudioSource>().Play ();
		if(soudcheck)
		{
			controller.audioSource.GetComponent<AudioSource>().mute = true;
		}
		else
		{
			controller.audioSource.GetComponent<AudioSource>().mute = false;
		}
		controller.isAnimationChange=false;
	}
	void wait()
	{
		// Plays "Idel" on layer 0 from normalized time 0; Flag and Restart call this through
		// Invoke.
		controller.animatorController.Play ("Idel", 0, 0.0f);

	}

	public void Exit()
	{
		Application.Quit();
	}
	public void SeneLoad_new(string Name)
	{
		Application.LoadLevel(Name);
	}

	public void clickhere(){
		
		Application.OpenURL("http://www.arstudio.example/4d-app/");
	}
}
