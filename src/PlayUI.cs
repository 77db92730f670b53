/*
 * Sets up and runs one gameplay scene of a train game. On load it reads the saved "Level" value
 * from PlayerPrefs and switches on the matching environment, skybox, weather, station, tracks and
 * sign board, spawns a level prefab from Resources, and starts a station announcement and
 * background music. When the player triggers LoadPassenger, timed coroutines play the door and
 * passenger animations and then hand over to the driving buttons and cameras, while a countdown
 * coroutine shows the fail panel when the limit runs out. Button handlers pause, resume, restart,
 * switch scenes and cycle cameras, showing an ad banner while play is frozen and removing it when
 * play continues. Time.timeScale is shared state: pausing and failing set it to 0, which also
 * stalls every WaitForSeconds coroutine here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;
using System;

public class PlayUI : MonoBehaviour
{
	public GameObject CityEnvironment;
	public GameObject DesertEnvironment;
	public GameObject ForestEnvironment;
	public GameObject TrainStationOne;
	public GameObject TrainStationTwo;
	public GameObject TrainStationThree;
	public GameObject TrainStationFive;
	public GameObject PassingTrain;
	public GameObject PassingTrain2;
	public GameObject LevelOne;
	public Terrain trn;
	public Material TreeMat;
	public Texture SnowTree;
	/// <summary>
	/// Textures that ChangeTexturesForSnow turns into terrain layers, one layer per entry.
	/// </summary>
	public Texture2D[] SnowTex;
	public static bool IsSplashShow=false;

	public GameObject RaceBrakeButtons;
	public GameObject ChangeCamBtn;
	/// <summary>
	/// Index of the camera the next OnChangeCamView press will enable, cycling 0 to 3.
	/// </summary>
	int camView=0;

	public GameObject TrackOne;
	public GameObject TrackTwo;
	public GameObject TrackThree;
	public GameObject TrackFour;
	public Slider SpeedSlider;
	public GameObject CheckPost;

	public AudioClip[] StationSound;
	public AudioSource StationOneAnnouncement;
	public AudioSource StationTwoAnnouncement;
	public AudioSource StationThreeAnnouncement;
	public AudioSource StationFiveAnnouncement;
	int soundIndex;


	public AudioSource BackGroundMusic;
	public AudioClip[] BackGroundMusics;
	int musicIndex;

	/// <summary>
	/// Runs after Awake, so the level layout is already built. It turns off all four gameplay
	/// cameras so none renders until a door coroutine or OnChangeCamView enables one.
	/// GameObject.Find only returns active objects, so each named object must exist and be active,
	/// or the chained call throws.
	/// </summary>
	void Start()
	{
		
		// Clears any banner still up from a previous scene, since OnPause and the fail path show
		// one under this same name.
		admob.Admob.Instance().removeBanner("defaultBanner");
		GameObject.Find("Defaultcam").gameObject.GetComponent<Camera>().enabled= false;
		GameObject.Find("OrbitCam").gameObject.GetComponent<Camera>().enabled= false;
		GameObject.Find("PassengerViewCam").gameObject.GetComponent<Camera>().enabled=false;
		GameObject.Find("CockpitCam").gameObject.GetComponent<Camera>().enabled= false;

		// OnNextLevelClick sets this static to 1 before leaving; each new gameplay scene resets it
		// here.
		NextPress = 0;
	}

	public GameObject LoadPassengerText;
	public GameObject AttachEngineText;
	public GameObject LoadPassengerHand;
	public GameObject SliderHand;
	public GameObject PlayPanel;
	public GameObject PausePanel;
	public GameObject LevelFailPanel;
	public GameObject InstructionPanel;

	public GameObject TutorialCollider;

	public Text TimeText;
	/// <summary>
	/// Seconds left on the countdown; Awake sets it per level and TimeLeft lowers it.
	/// </summary>
	int time;

	public Material CitySky;
	public Material DesertSky;
	public Material MountainSky;

	/// <summary>
	/// Static, so it keeps its value across the scene load that OnNextLevelClick starts.
	/// </summary>
	public static bool IsNextLevelButtonClick;
	/// <summary>
	/// Awake uses indexes 0 through 7, so at least eight sign boards must be assigned.
	/// </summary>
	public GameObject[] SignBoards;

	/// <summary>
	/// Reset on every scene load; TimeLeft uses it to request the full-screen ad at most once.
	/// </summary>
	public  bool once=false;

	// Use this for initialization
	void Awake()
	{
		once = false;
		
		// Time.timeScale is global and survives scene loads, and pausing or failing leave it at 0,
		// so a reloaded scene would otherwise start frozen.
		Time.timeScale = 1.0f;
		// Several levels share one layout, e.g. levels 4, 8 and 14 all get the desert, station
		// three and LevelFourThings. When the key is missing, GetInt returns 0, no branch matches
		// and only the music starts.
		if (PlayerPrefs.GetInt("Level") == 1)
		{
			CityEnvironment.SetActive(true);
			RenderSettings.skybox = CitySky;
			// Find sees only active objects, so this has to run while "LoadPassenger" is still
			// active; level 1 has no boarding step, so that object is hidden from the start.
			GameObject.Find("LoadPassenger").gameObject.SetActive(false);
			LevelOne.SetActive(true);
			RaceBrakeButtons.SetActive(true);
			GameObject.Find("StationOne").gameObject.SetActive(false);
			SignBoards[0].SetActive(true);
			TrackOne.SetActive(true);
			InstructionPanel.SetActive(true);
			AttachEngineText.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("Level") == 2)
		{
			CityEnvironment.SetActive(true);
			RenderSettings.skybox = CitySky;
			// Rain, Storm and Snow are indexed 0 to 3, so each array needs at least four entries.
			Rain[0].SetActive(true);
			Rain[1].SetActive(true);
			Rain[2].SetActive(true);
			Rain[3].SetActive(true);

			TrainStationOne.SetActive(true);
			TrackOne.SetActive(true);
			TrackTwo.SetActive(true);
			// Resources.Load needs a prefab with this exact name under a Resources folder;
			// Instantiate places a copy in the scene.
			Instantiate(Resources.Load("LevelTwoThings"));

			SetStationSound(1);

			LoadPassengerText.SetActive(true);
			TutorialCollider.SetActive(true);
			SignBoards[1].SetActive(true);
			// String-based StartCoroutine looks the method up by name at run time, so renaming
			// WaitForInstructionPanel would break this without a compile error.
			StartCoroutine("WaitForInstructionPanel");
			// TimeLeft waits 5 seconds before its first tick, so 120 here means the fail panel
			// appears about 125 seconds after boarding starts.
			time = 120;
		}
		else if (PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 9)
		{
			CityEnvironment.SetActive(true);
			RenderSettings.skybox = CitySky;
			TrainStationTwo.SetActive(true);
			TrackOne.SetActive(true);
			TrackTwo.SetActive(true);
			Instantiate(Resources.Load("LevelThreeThings"));

			SetStationSound(2);
			SignBoards[2].SetActive(true);
			time = 150;
		}
		else if (PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 8||PlayerPrefs.GetInt("Level")==14)
		{
			DesertEnvironment.SetActive(true);
			RenderSettings.skybox = DesertSky;
			Storm[0].SetActive(true);
			Storm[1].SetActive(true);
			Storm[2].SetActive(true);
			Storm[3].SetActive(true);

			TrainStationThree.SetActive(true);
			TrackTwo.SetActive(true);
			TrackThree.SetActive(true);
			PassingTrain.SetActive(true);
			Instantiate(Resources.Load("LevelFourThings"));

			SetStationSound(3);
			SignBoards[3].SetActive(true);
			time = 150;
				
		}
		else if (PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 10)
		{
			DesertEnvironment.SetActive(true);
			RenderSettings.skybox = DesertSky;
			Storm[0].SetActive(true);
			Storm[1].SetActive(true);
			Storm[2].SetActive(true);
			Storm[3].SetActive(true);

			TrainStationOne.SetActive(true);
			TrackOne.SetActive(true);
			TrackTwo.SetActive(true);
			TrackThree.SetActive(true);
			PassingTrain.SetActive(true);
			Instantiate(Resources.Load("LevelFiveThings"));
			SignBoards[4].SetActive(true);
			SetStationSound(1);
			time = 150;
		}
		else if (PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 11)
		{
			ForestEnvironment.SetActive(true);
			RenderSettings.skybox = MountainSky;
			Snow[0].SetActive(true);
			Snow[1].SetActive(true);
			Snow[2].SetActive(true);
			Snow[3].SetActive(true);

			TrainStationFive.SetActive(true);
			TrackFour.SetActive(true);
			TrackThree.SetActive(true);
			PassingTrain2.SetActive(true);
			Instantiate(Resources.Load("LevelSixThings"));
			SignBoards[5].SetActive(true);
			SetStationSound(5);

			time = 130;
		}
		else if (PlayerPrefs.GetInt("Level") == 7 || PlayerPrefs.GetInt("Level") == 13)
		{
			ForestEnvironment.SetActive(true);
			RenderSettings.skybox = MountainSky;
			Snow[0].SetActive(true);
			Snow[1].SetActive(true);
			Snow[2].SetActive(true);
			Snow[3].SetActive(true);

			TrainStationTwo.SetActive(true);
			TrackTwo.SetActive(true);
			TrackThree.SetActive(true);
			PassingTrain.SetActive(true);
			Instantiate(Resources.Load("LevelSevenThings"));
			SignBoards[6].SetActive(true);

			// The check post appears only for levels 7 and 13, and only when the saved Environment
			// value is 2.
			if(PlayerPrefs.GetInt("Environment")==2)
			CheckPost.SetActive(true);

			SetStationSound(2);
			time = 150;
		}
		else if (PlayerPrefs.GetInt("Level") == 12 || PlayerPrefs.GetInt("Level") == 15)
		{
			ForestEnvironment.SetActive(true);
			RenderSettings.skybox = MountainSky;
			Snow[0].SetActive(true);
			Snow[1].SetActive(true);
			Snow[2].SetActive(true);
			Snow[3].SetActive(true);

			SignBoards[7].SetActive(true);
			TrainStationOne.SetActive(true);
			TrackOne.SetActive(true);
			TrackTwo.SetActive(true);
			TrackThree.SetActive(true);
			PassingTrain.SetActive(true);
			Instantiate(Resources.Load("LevelEightThings"));

			SetStationSound(1);
			time = 150;
		}

		else if (PlayerPrefs.GetInt("Level") == 16)
		{
			CityEnvironment.SetActive(true);
			RenderSettings.skybox = CitySky;
			Rain[0].SetActive(true);
			Rain[1].SetActive(true);
			Rain[2].SetActive(true);
			Rain[3].SetActive(true);

			TrainStationOne.SetActive(true);
			TrackOne.SetActive(true);
			TrackTwo.SetActive(true);
			Instantiate(Resources.Load("LevelTwoThings"));

			SetStationSound(1);

			LoadPassengerText.SetActive(true);
			TutorialCollider.SetActive(true);
			SignBoards[1].SetActive(true);
			StartCoroutine("WaitForInstructionPanel");
			time = 120;
		}
		else if(PlayerPrefs.GetInt("Level")==17)
		{
			DesertEnvironment.SetActive(true);
			RenderSettings.skybox = DesertSky;
			Storm[0].SetActive(true);
			Storm[1].SetActive(true);
			Storm[2].SetActive(true);
			Storm[3].SetActive(true);

			TrainStationOne.SetActive(true);
			TrackOne.SetActive(true);
			TrackTwo.SetActive(true);
			Instantiate(Resources.Load("LevelTwoThings"));

			SetStationSound(1);

			LoadPassengerText.SetActive(true);
			TutorialCollider.SetActive(true);
			SignBoards[1].SetActive(true);
			StartCoroutine("WaitForInstructionPanel");
			time = 120;
		}
		else if (PlayerPrefs.GetInt("Level") == 18)
		{
			ForestEnvironment.SetActive(true);
			RenderSettings.skybox = MountainSky;
			Snow[0].SetActive(true);
			Snow[1].SetActive(true);
			Snow[2].SetActive(true);
			Snow[3].SetActive(true);

			TrainStationFive.SetActive(true);
			TrackFour.SetActive(true);
			TrackThree.SetActive(true);
			PassingTrain2.SetActive(true);
			Instantiate(Resources.Load("LevelSixThings"));
			SignBoards[5].SetActive(true);
			SetStationSound(5);

			time = 130;
		}
		else if (PlayerPrefs.GetInt("Level") == 19)
		{
			CityEnvironment.SetActive(true);
			RenderSettings.skybox = CitySky;
			Rain[0].SetActive(true);
			Rain[1].SetActive(true);
			Rain[2].SetActive(true);
			Rain[3].SetActive(true);

			TrainStationFive.SetActive(true);
			TrackFour.SetActive(true);
			TrackThree.SetActive(true);
			PassingTrain2.SetActive(true);
			Instantiate(Resources.Load("LevelSixThings"));
			SignBoards[5].SetActive(true);
			SetStationSound(5);

			time = 130;
		}

		else if (PlayerPrefs.GetInt("Level") == 20)
		{
			DesertEnvironment.SetActive(true);
			RenderSettings.skybox = DesertSky;
			Storm[0].SetActive(true);
			Storm[1].SetActive(true);
			Storm[2].SetActive(true);
			Storm[3].SetActive(true);

			SignBoards[7].SetActive(true);
			TrainStationOne.SetActive(true);
			TrackOne.SetActive(true);
			TrackTwo.SetActive(true);
			TrackThree.SetActive(true);
			PassingTrain.SetActive(true);
			Instantiate(Resources.Load("LevelEightThings"));

			SetStationSound(1);
			time = 150;
		}
		// Runs for every level value, including values no branch matched.
		SetBgMusic();
	}


	/// <summary>
	/// Starts boarding. The level group decides which passenger and door animators start and which
	/// door coroutine later closes the doors and enables the driving controls. Level 1 matches no
	/// branch. In all cases the load button is then hidden and the countdown starts.
	/// </summary>
	public void LoadPassenger()
	{
		if (PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 10 || PlayerPrefs.GetInt("Level") == 12 || PlayerPrefs.GetInt("Level") == 15 || PlayerPrefs.GetInt("Level") == 16 || PlayerPrefs.GetInt("Level") == 17 || PlayerPrefs.GetInt("Level") == 20)
		{
			// This group animates one walking passenger and enables the camera under it; no
			// door-closing coroutine is started here.
			GameObject.Find("MovingPassenger").gameObject.GetComponent<Animator>().SetBool("Walk", true);
			GameObject.Find("MovingPassenger").gameObject.GetComponent<WayPointMove>().enabled = true;
			GameObject.Find("MovingPassenger").gameObject.GetComponentInChildren<Camera>().enabled = true;
			GameObject.Find("AnimatedDoor").gameObject.GetComponent<Animator>().enabled=true;
		}
		else if(PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 7 || PlayerPrefs.GetInt("Level") == 9 || PlayerPrefs.GetInt("Level") == 13)
		{
			GameObject.Find("AnimatedDoor2").gameObject.GetComponent<Animator>().enabled = true;
			GameObject.Find("AnimatedDoorBack").gameObject.GetComponent<Animator>().enabled = true;
			GameObject.Find("AnimatedDoor").gameObject.GetComponent<Animator>().enabled = true;
			GameObject.Find("PassengersLevel3").GetComponent<Animator>().enabled=true;
			GameObject.Find("Female").gameObject.GetComponent<Animator>().SetBool("Walk", true);
			GameObject.Find("Male").gameObject.GetComponent<Animator>().SetBool("Walk", true);
			GameObject.Find( "Male2").gameObject.GetComponent<Animator>().SetBool("Walk",true);
			// WaitForDoorClose lets the female passenger walk to a seat instead of removing her.
			StartCoroutine("WaitForDoorClose");
		}
		else if(PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 8||PlayerPrefs.GetInt("Level")==14)
		{
			GameObject.Find("AnimatedDoor2").gameObject.GetComponent<Animator>().enabled = true;
			GameObject.Find("AnimatedDoorBack").gameObject.GetComponent<Animator>().enabled = true;
			GameObject.Find("AnimatedDoor").gameObject.GetComponent<Animator>().enabled = true;
			GameObject.Find("PassengersLevel4").GetComponent<Animator>().enabled=true;
			GameObject.Find("Female").gameObject.GetComponent<Animator>().SetBool("Walk", true);
			GameObject.Find("Male").gameObject.GetComponent<Animator>().SetBool("Walk", true);
			GameObject.Find( "Male2").gameObject.GetComponent<Animator>().SetBool("Walk",true);
			GameObject.Find("Male3").gameObject.GetComponent<Animator>().SetBool("Walk", true);         
			GameObject.Find( "Male4").gameObject.GetComponent<Animator>().SetBool("Walk",true);
			// Five passengers walk in, and WaitForDoorClose2 removes all of them.
			StartCoroutine("WaitForDoorClose2");
		}
		else if (PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 11 || PlayerPrefs.GetInt("Level") == 18 || PlayerPrefs.GetInt("Level") == 19)
		{
			GameObject.Find("AnimatedDoor2").gameObject.GetComponent<Animator>().enabled = true;
			GameObject.Find("AnimatedDoorBack").gameObject.GetComponent<Animator>().enabled = true;
			GameObject.Find("AnimatedDoor").gameObject.GetComponent<Animator>().enabled = true;
			GameObject.Find("PassengersLevel6").GetComponent<Animator>().enabled=true;
			GameObject.Find("Female").gameObject.GetComponent<Animator>().SetBool("Walk", true);
			GameObject.Find("Male").gameObject.GetComponent<Animator>().SetBool("Walk", true);
			GameObject.Find( "Male2").gameObject.GetComponent<Animator>().SetBool("Walk",true);
      		// These levels share the shorter door sequence used by levels 4, 8 and 14.
      		StartCoroutine("WaitForDoorClose2");
		}

		// Hiding the button keeps the boarding sequence and countdown from being started a second
		// time.
		GameObject.Find("LoadPassenger").gameObject.SetActive(false);
		// The countdown begins when boarding starts, not at scene load.
		StartCoroutine("TimeLeft");
	}
    
	/// <summary>
	/// Used by levels 2, 16 and 17: the player sees five seconds of the scene before the play and
	/// instruction panels appear.
	/// </summary>
	IEnumerator WaitForInstructionPanel()
	{
		yield return new WaitForSeconds(5f);

		PlayPanel.SetActive(true);
		InstructionPanel.SetActive(true);
	}

	/// <summary>
	/// Boarding for levels 3, 7, 9 and 13, about six seconds in all. After three seconds the two
	/// male passengers are removed, the female one switches to WalkAndSit, and all three doors get
	/// DoorClose. Three seconds later the default camera, driving buttons and camera button are
	/// enabled. WaitForSeconds runs on scaled time, so a pause stretches this sequence.
	/// </summary>
	IEnumerator WaitForDoorClose()
	{
		yield return new WaitForSeconds(3f);
		Destroy(GameObject.Find("Male"));
		Destroy( GameObject.Find( "Male2"));
		GameObject.Find("Female").gameObject.GetComponent<WalkAndSit>().enabled = true;
        
		GameObject.Find("AnimatedDoor2").gameObject.GetComponent<Animator>().SetBool("DoorClose",true);
		GameObject.Find("AnimatedDoorBack").gameObject.GetComponent<Animator>().SetBool("DoorClose",true);
		GameObject.Find("AnimatedDoor").gameObject.GetComponent<Animator>().SetBool("DoorClose",true);
        
		yield return new WaitForSeconds(3f);
		GameObject.Find("Defaultcam").gameObject.GetComponent<Camera>().enabled = true;
		RaceBrakeButtons.SetActive(true);
		ChangeCamBtn.SetActive(true);
	}

	/// <summary>
	/// Boarding for levels 4, 6, 8, 11, 14, 18 and 19. After three seconds the passengers are
	/// removed and the doors close, and two seconds later control passes to the player, five
	/// seconds in all.
	/// </summary>
	IEnumerator WaitForDoorClose2()
	{
		yield return new WaitForSeconds(3f);
		Destroy(GameObject.Find("Male"));
		Destroy(GameObject.Find("Male2"));
		Destroy(GameObject.Find("Male3"));
		Destroy(GameObject.Find("Male4"));
		Destroy(GameObject.Find("Female"));
		
		GameObject.Find("AnimatedDoor2").gameObject.GetComponent<Animator>().SetBool("DoorClose",true);
		GameObject.Find("AnimatedDoorBack").gameObject.GetComponent<Animator>().SetBool("DoorClose",true);
		GameObject.Find("AnimatedDoor").gameObject.GetComponent<Animator>().SetBool("DoorClose",true);
		
		yield return new WaitForSeconds(2f);
		GameObject.Find("Defaultcam").gameObject.GetComponent<Camera>().enabled = true;
		RaceBrakeButtons.SetActive(true);
		ChangeCamBtn.SetActive(true);

	}

	/// <summary>
	/// Same timing as WaitForDoorClose2, but only the female and the two male passengers are
	/// removed.
	/// </summary>
	IEnumerator WaitForDoorClose3()
	{
		yield return new WaitForSeconds(3f);
		Destroy(GameObject.Find("Male"));
		Destroy(GameObject.Find("Male2"));
		Destroy(GameObject.Find("Female"));

		GameObject.Find("AnimatedDoor2").gameObject.GetComponent<Animator>().SetBool("DoorClose",true);
		GameObject.Find("AnimatedDoorBack").gameObject.GetComponent<Animator>().SetBool("DoorClose",true);
		GameObject.Find("AnimatedDoor").gameObject.GetComponent<Animator>().SetBool("DoorClose",true);

		yield return new WaitForSeconds(2f);
		GameObject.Find("Defaultcam").gameObject.GetComponent<Camera>().enabled = true;
		RaceBrakeButtons.SetActive(true);
		ChangeCamBtn.SetActive(true);
	}

	/// <summary>
	/// Waits five seconds, then lowers time once per second and writes it to TimeText. With a limit
	/// of 150, the text reads 149 about six seconds in and 0 about 155 seconds in. At 0 it shows
	/// the fail panel, banner and times-up text and sets timeScale to 0. From then on
	/// WaitForSeconds stops elapsing, so the loop stays parked until timeScale changes.
	/// </summary>
	IEnumerator TimeLeft()
	{
		yield return new WaitForSeconds(5f);
		while (true)
		{
			yield return new WaitForSeconds(1f);
			time = time - 1;
			TimeText.text = time.ToString();
			// Equality test, so the fail path runs only on the tick that reaches exactly 0.
			if (time == 0)
			{
				LevelFailPanel.SetActive(true);
				admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.BOTTOM_LEFT, 0,"defaultBanner");
				                                          
				// If IsReady is false the ad is skipped, yet once is still set, so no later
				// attempt is made.
				if(!once)
				{
					if (Advertisement.IsReady())
					{
						Advertisement.Show();
					}
					once=true;
				}

				GameObject.Find("TimesUpText").GetComponent<Text>().enabled = true;
				Time.timeScale = 0.0f;
			}
		}
	}

	/// <summary>
	/// Setting timeScale to 0 also halts TimeLeft and the door coroutines, because they wait in
	/// scaled time.
	/// </summary>
	public void OnPause()
	{
		admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.BOTTOM_LEFT, 0,"defaultBanner");
		PlayPanel.SetActive(false);
		PausePanel.SetActive(true);
		Time.timeScale = 0.0f;
	}

	/// <summary>
	/// Undoes OnPause: removes the banner, restores the play panel and returns time to normal
	/// speed.
	/// </summary>
	public void OnResume()
	{
		admob.Admob.Instance().removeBanner("defaultBanner");
		PausePanel.SetActive(false);
		PlayPanel.SetActive(true);
		Time.timeScale = 1.0f;
	}

	/// <summary>
	/// Reloading GamePlay reruns Awake with the same saved level, and Awake resets timeScale.
	/// </summary>
	public void OnRestart()
	{
	
		admob.Admob.Instance().removeBanner("defaultBanner");
		Application.LoadLevel("GamePlay");
	}
	public static int NextPress;
	/// <summary>
	/// The statics are set before the scene changes so MainMenu can still read them.
	/// </summary>
	public void OnNextLevelClick()
	{
		NextPress=1;
		admob.Admob.Instance().removeBanner("defaultBanner");
		IsNextLevelButtonClick = true;
		Application.LoadLevel("MainMenu");
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so soundIndex is 0..2 and StationSound needs
	/// at least three clips. Station values other than 1, 2, 3 and 5 play nothing.
	/// </summary>
	void SetStationSound(int Station)
	{
		soundIndex = UnityEngine.Random.Range(0, 3);
		if(Station==1)
		{
			StationOneAnnouncement.clip=StationSound[soundIndex];
			StationOneAnnouncement.Play();
		}
		else if(Station==2)
		{
			StationTwoAnnouncement.clip=StationSound[soundIndex];
			StationTwoAnnouncement.Play();
		}
		else if(Station ==3)
		{
			StationThreeAnnouncement.clip=StationSound[soundIndex];
			StationThreeAnnouncement.Play();
		}
		else if(Station==5)
		{
			StationFiveAnnouncement.clip=StationSound[soundIndex];
			StationFiveAnnouncement.Play();
		}
	}
	void SetBgMusic()
	{
		// musicIndex is 0 or 1, so BackGroundMusics needs at least two clips.
		musicIndex = UnityEngine.Random.Range(0, 2);
		BackGroundMusic.clip=BackGroundMusics[musicIndex];
		BackGroundMusic.Play();
	}

	/// <summary>
	/// Each press enables one camera and disables the other three, in the order Defaultcam,
	/// PassengerViewCam, OrbitCam, CockpitCam. At camView 3 the cockpit camera is shown and camView
	/// wraps to 0, so the next press returns to Defaultcam. The door coroutines may already have
	/// enabled Defaultcam, in which case the first press shows no change.
	/// </summary>
	public void OnChangeCamView()
	{
		if (camView == 0)
		{
			GameObject.Find("Defaultcam").gameObject.GetComponent<Camera>().enabled = true;
			GameObject.Find("OrbitCam").gameObject.GetComponent<Camera>().enabled = false;
			GameObject.Find("PassengerViewCam").gameObject.GetComponent<Camera>().enabled = false;
			GameObject.Find("CockpitCam").gameObject.GetComponent<Camera>().enabled = false;
			camView++;
		}
		else if (camView == 1)
		{
			GameObject.Find("Defaultcam").gameObject.GetComponent<Camera>().enabled = false;
			GameObject.Find("PassengerViewCam").gameObject.GetComponent<Camera>().enabled = true;
			GameObject.Find("OrbitCam").gameObject.GetComponent<Camera>().enabled = false;
			GameObject.Find("CockpitCam").gameObject.GetComponent<Camera>().enabled = false;
			camView++;
		}
		else if (camView == 2)
		{
			GameObject.Find("PassengerViewCam").gameObject.GetComponent<Camera>().enabled = false;
			GameObject.Find("OrbitCam").gameObject.GetComponent<Camera>().enabled = true;
			GameObject.Find("Defaultcam").gameObject.GetComponent<Camera>().enabled = false;
			GameObject.Find("CockpitCam").gameObject.GetComponent<Camera>().enabled = false;
			camView++;
		}
		else if (camView == 3)
		{
			GameObject.Find("OrbitCam").gameObject.GetComponent<Camera>().enabled = false;
			GameObject.Find("CockpitCam").gameObject.GetComponent<Camera>().enabled = true;
			GameObject.Find("PassengerViewCam").gameObject.GetComponent<Camera>().enabled = false;
			GameObject.Find("Defaultcam").gameObject.GetComponent<Camera>().enabled = false;
			camView=0;
		}

	}

	public void OnHomeClick()
	{
		admob.Admob.Instance().removeBanner("defaultBanner");
		Application.LoadLevel("Loading");
	}

	/// <summary>
	/// Builds one terrain layer per SnowTex texture, in array order, and replaces all of the
	/// terrain's layers with them, so the earlier layers are dropped; an empty SnowTex leaves the
	/// terrain with no layers. It also sets the scene's Directional Light to half intensity.
	/// </summary>
	void ChangeTexturesForSnow()
	{
		SplatPrototype[] snowLayers = new SplatPrototype[ SnowTex.Length ];
		
		for (int i = 0; i < SnowTex.Length; i++)
		{
			snowLayers[ i ] = new SplatPrototype();
			snowLayers[ i ].texture = SnowTex[ i ];
		}
		
		trn.terrainData.splatPrototypes = snowLayers;
		GameObject.Find("Directional Light").GetComponent<Light>().intensity=0.5f;
	}

	/// <summary>
	/// Closes the instruction panel. Only levels 1 and 2 then show hint hands: level 1 for the
	/// speed slider, level 2 for the slider and the load button.
	/// </summary>
	public void OnPlayClick()
	{
		admob.Admob.Instance().removeBanner("defaultBanner");
		InstructionPanel.SetActive(false);
		LoadPassengerText.SetActive(false);
		if (PlayerPrefs.GetInt("Level") == 1)
		{
			SliderHand.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("Level") == 2)
		{
			SliderHand.SetActive(true);
			LoadPassengerHand.SetActive(true);
		}
	}
	public GameObject[] Snow;
	public GameObject[] Rain;
	public GameObject[] Storm;
	
	/// <summary>
	/// Hides the instruction panel and returns time to normal speed in case it was frozen.
	/// </summary>
	public void OnTrainControlTutorialPlayClick()
	{
		InstructionPanel.SetActive(false);
		Time.timeScale = 1f;       
	}

	/// <summary>
	/// Lowers the saved level by one and reloads GamePlay, so Awake builds the previous level's
	/// layout. For example, a saved 9 becomes 8, which loads the desert layout. Level 1 and levels
	/// 16 and above are left unchanged and simply reload.
	/// </summary>
	public void OnLevelCompleteReplay()
	{
		if (PlayerPrefs.GetInt("Level") == 2)
		{
			PlayerPrefs.SetInt("Level", 1);
		}
		else if (PlayerPrefs.GetInt("Level") == 3)
		{
			PlayerPrefs.SetInt("Level", 2);
		}
		else if (PlayerPrefs.GetInt("Level") == 4)
		{
			PlayerPrefs.SetInt("Level", 3);
		}
		else if (PlayerPrefs.GetInt("Level") == 5)
		{
			PlayerPrefs.SetInt("Level", 4);
		}
		else if (PlayerPrefs.GetInt("Level") == 6)
		{
			PlayerPrefs.SetInt("Level", 5);
		}
		else if (PlayerPrefs.GetInt("Level") == 7)
		{
			PlayerPrefs.SetInt("Level", 6);
		}
		else if (PlayerPrefs.GetInt("Level") == 8)
		{
			PlayerPrefs.SetInt("Level", 7);
		}
		else if (PlayerPrefs.GetInt("Level") == 9)
		{
			PlayerPrefs.SetInt("Level", 8);
		}
		else if (PlayerPrefs.GetInt("Level") == 10)
		{
			PlayerPrefs.SetInt("Level", 9);
		}
		else if (PlayerPrefs.GetInt("Level") == 11)
		{
			PlayerPrefs.SetInt("Level", 10);
		}
		else if (PlayerPrefs.GetInt("Level") == 12)
		{
			PlayerPrefs.SetInt("Level", 11);
		}

		else if (PlayerPrefs.GetInt("Level") == 13)
		{
			PlayerPrefs.SetInt("Level", 12);
		}
		else if (PlayerPrefs.GetInt("Level") == 14)
		{
			PlayerPrefs.SetInt("Level", 13);
		}
		else if (PlayerPrefs.GetInt("Level") == 15)
		{
			PlayerPrefs.SetInt("Level", 14);
		}
		Application.LoadLevel("GamePlay");
	}
}
