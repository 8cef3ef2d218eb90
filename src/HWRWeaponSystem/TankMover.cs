/*
 * Drives a tank from axis input and held touches, and exposes public handlers that toggle lights,
 * the mask, night vision, camera-quad zoom and a purchase panel, most playing a clip through the
 * shared AudioSource. Most toggles flip a private bool and set one object active to match it.
 * Start forces AllWeapon true and calls AllWeaponON, so the show-weapon animation runs; it then
 * hides the purchase panel at zero scale and finds the WeaponController that firing uses. The
 * iTween callbacks AnimationEndOn and AnimationEndOff finish each weapon hide or show by setting
 * AllWeapon and a PlayerPrefs key and messaging cardBoardHead.
 */
using UnityEngine;
using System.Collections;

namespace HWRWeaponSystem
{
public class TankMover : MonoBehaviour
{
	public float Speed = 20;
	public float TurnSpeed = 100;
	public WeaponController weapon;

	private bool maskHidden = true;

	public GameObject cardBoardMain;
	public GameObject cameraQuad;
	public GameObject directinalLight1;
	public GameObject directinalLight2;
	public GameObject directinalLight3;
	public GameObject directinalLight4;
	public GameObject directinalLight5;
	public Camera cameraL;
	public Camera cameraR;
	public GameObject head_part;
	public GameObject cardBoardHead;
	public GameObject maskObject;

	/// <summary>
	/// Toggle flags for the lights, colour lights, night vision and weapon display, each flipped
	/// only by its own handler; they start false except AllWeapon, which Start sets.
	/// </summary>
	private bool Blight;
	private bool ColorA;
	private bool ColorB;
	private bool ColorC;
	private bool NightV;
	private bool AllWeapon;


	public AudioClip audioClip1;
	public AudioClip audioClip2;
	public AudioClip audioClip3;
	public AudioClip audioClip4;//restart

	private AudioSource audioSource;

	public GameObject PurchaseView;
	public GameObject PurchaseViewJ;
	public GameObject PurchaseViewE;
	public GameObject PurchaseViewTHX;
	public GameObject PurchaseStoreObject;

	public GameObject MainCamera;

	public GameObject scifiCanvas;
	public GameObject weaponNemeCanvas;
	public GameObject weaponSelectCanvas;

	private bool directRenderIsOn;


	void audioPlay1()
	{
		// Each audioPlay helper re-fetches the AudioSource; only audioPlay1 randomizes pitch (0.5
		// to 2), so a later clip keeps whatever pitch was last set.
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.clip = audioClip1;
		audioSource.volume = 1f;
		audioSource.pitch = Random.Range(0.5f, 2f);
		audioSource.Play();

	}


	void audioPlay2()
	{
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.clip = audioClip2;
		audioSource.volume = 0.5f;
		audioSource.Play();
	}

	public void audioPlay3()
	{
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.clip = audioClip3;
		audioSource.volume = 1f;
		audioSource.Play();
	}

	public void audioPlay4()
	{
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.clip = audioClip4;
		audioSource.volume = 1f;
		audioSource.Play();
	}


	public void vrON()
	{
		audioPlay1();
		cardBoardMain.SendMessage("vrMODEonOFF");

	}



	public void restartScene()
	{
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.clip = audioClip4;
		audioSource.volume = 1f;
		audioSource.pitch = 0.3f;

		// Reloading the current scene recreates this component, so every toggle flag returns to
		// its initial value, while the Weapon_On_Off PlayerPrefs key is left as it was.
		string scene = Application.loadedLevelName;
		Application.LoadLevel(scene);
	}




	public void ShowPurchaseView()
	{ 
		print("show Panel");
			
		scifiCanvas.SendMessage("recenterCanvas");


		// Hides PurchaseViewTHX in case an earlier purchaseOK left it active before its delayed
		// DestroyMethod ran.
		PurchaseViewTHX.gameObject.SetActive(false);

		cardBoardMain.SendMessage("Recenter");
		PurchaseView.gameObject.SetActive(true);


		// A Japanese system language picks PurchaseViewJ; any other language picks PurchaseViewE.
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			PurchaseViewJ.gameObject.SetActive(true);
			PurchaseViewE.gameObject.SetActive(false);
		}
		else
		{
			PurchaseViewJ.gameObject.SetActive(false);
			PurchaseViewE.gameObject.SetActive(true);

		}

		
		// Moves the panel to its visible local position, then grows it from the zero scale set by
		// Start or purchaseNO to 1 after 0.2 s.
		Hashtable ht = new Hashtable();
		ht.Add("position", new Vector3(-6.326063f, 108.6f, 0.4047063f));
		ht.Add("islocal", true);
		ht.Add("easeType", "easeInQuad");
		iTween.MoveTo(PurchaseView, ht);

        iTween.ScaleTo(PurchaseView, iTween.Hash("islocal", true, "x", 1, "z", 1, "y", 1, "delay", 0.2f, "easeType", "easeInQuad"));

        audioPlay3();

	}

	public void purchaseOK()
	{
		audioPlay4();


		// The panel starts shrinking at 3.2 s and DestroyMethod hides PurchaseViewTHX at 3.5 s, so
		// PurchaseViewTHX disappears 0.3 s into the shrink.
		iTween.ScaleTo(PurchaseView, iTween.Hash("x", 0, "z", 0,"y", 0,"delay",3.2f,"easeType","easeInQuad"));

		PurchaseStoreObject.SendMessage("PurchaseMessage");

		PurchaseViewTHX.gameObject.SetActive(true);

		// Invoke finds the method by its name string, so renaming DestroyMethod stops it being
		// called without a compile error.
		Invoke("DestroyMethod",3.5f);

	}

	void DestroyMethod()
	{
		PurchaseViewTHX.gameObject.SetActive(false);
	}



	public void purchaseNO()
	{
		audioPlay3();

		// Same local position and zero scale that Start uses, returning the panel to its initial
		// hidden state.
		Hashtable ht = new Hashtable();
		ht.Add("position", new Vector3(-6.326063f, 108.1621f, -5.37f));
		ht.Add("islocal", true);
		ht.Add("easeType", "easeInQuad");
		iTween.MoveTo(PurchaseView, ht);


		iTween.ScaleTo(PurchaseView, iTween.Hash("x", 0, "z", 0,"y", 0,"delay",0.5f));


	}




	public void MaskON()
	{
		audioPlay1();

		// The mask starts hidden, so the first call shows it.
		if (maskHidden == false)
		{
			maskObject.SetActive(false);
			maskHidden = true;
		}
		else
		{
			maskObject.SetActive(true);
			maskHidden = false;
		}
	}
			
	public void BlightON()
	{
		audioPlay1();

		if (Blight == false)
		{
			directinalLight1.SetActive(true);
			Blight = true;
		}
		else
		{
			directinalLight1.SetActive(false);
			Blight = false;
		}
	}


	public void ColorAon()
	{
		audioPlay1();

		if (ColorA == false)
		{
			directinalLight2.SetActive(true);
			ColorA = true;
		}
		else
		{
			directinalLight2.SetActive(false);
			ColorA = false;
		}
	}



	public void ColorBon()
	{
		audioPlay1();

		if (ColorB == false)
		{
			directinalLight3.SetActive(true);
			ColorB = true;
		}
		else
		{
			directinalLight3.SetActive(false);
			ColorB = false;
		}
	}


	public void ColorCon()
	{
		audioPlay1();

		if (ColorC == false)
		{
			directinalLight4.SetActive(true);
			ColorC = true;
		}
		else
		{
			directinalLight4.SetActive(false);
			ColorC = false;
		}
	}


	public void M134()
	{
		audioPlay1();
		head_part.SendMessage("M134");

	}



	/// <summary>
	/// iTween calls this when the hide tween ends, so head_part is deactivated only after it has
	/// slid to local (0, 0, -0.5); Weapon_On_Off 1 records the hidden state.
	/// </summary>
	void AnimationEndOn()
	{
		head_part.SetActive(false);
		weaponSelectCanvas.SetActive(false);
		weaponNemeCanvas.SetActive(false);
		PlayerPrefs.SetInt("Weapon_On_Off",1);

		cardBoardHead.SendMessage("WeaponOFF");

		AllWeapon = true;


	}

	/// <summary>
	/// iTween calls this when the show tween ends; head_part was reactivated before that tween
	/// began, so only the canvases are shown here.
	/// </summary>
	void AnimationEndOff()
	{
		weaponNemeCanvas.SetActive(true);
		weaponSelectCanvas.SetActive(true);
		PlayerPrefs.SetInt("Weapon_On_Off",0);

		cardBoardHead.SendMessage("WeaponON");

		AllWeapon = false;
	}


	public void AllWeaponON()
	{
		audioPlay2();

		// AllWeapon changes only in the completion callbacks, so a second call before a tween
		// finishes takes the same branch again.
		if (AllWeapon == false)
		{
			Hashtable ht = new Hashtable();
			ht.Add("position", new Vector3(0, 0, -0.5f));
			ht.Add("islocal",true);
			ht.Add("time",1f);
			ht.Add("easeType","easeInQuad");
			ht.Add("oncomplete", "AnimationEndOn");
			ht.Add("oncompletetarget", gameObject);
			iTween.MoveTo(head_part, ht);


		}
		else
		{
			// Reactivates head_part before moving it back up, because AnimationEndOn deactivated
			// it.
			head_part.SetActive(true);

			Hashtable ht = new Hashtable();
			ht.Add("position", new Vector3(0, 0.08051085f, 0.008046555f));
			ht.Add("islocal",true);
			ht.Add("time",1f);
			ht.Add("easeType","easeOutQuad");
			ht.Add("oncomplete","AnimationEndOff");
			ht.Add("oncompletetarget",gameObject);
			iTween.MoveTo(head_part, ht);

		}
	}

	public void NightVisionON()
	{
		audioPlay1();

		if (NightV == false)
		{
			// Enabling night vision turns on colour correction for both eye cameras and sets
			// Cardboard directRender false; disabling it reverses both.
			cameraL.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled = true;
			cameraR.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled = true;
            Cardboard.Controller.directRender = false;

			NightV = true;
		}
		else
		{
			cameraL.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled = false;
			cameraR.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled = false;
            Cardboard.Controller.directRender = true;

			NightV = false;
		}
	}




	public void Zoom()
	{
		audioPlay2();

		Hashtable ht = new Hashtable();
		// Targets the current local z plus 20 (z 5 becomes 25) and resets x and y to 0; Pan
		// subtracts 20, so a finished Zoom and then Pan return to the start.
		ht.Add("position",new Vector3(0,0,cameraQuad.transform.localPosition.z + 20));
		ht.Add("islocal",true);
		ht.Add("time",0.3f);
		ht.Add("easeType","easeInQuad");
		iTween.MoveTo(cameraQuad,ht);
	}



	public void Pan()
	{
		audioPlay2();

		Hashtable ht = new Hashtable();
		ht.Add("position",new Vector3(0,0,cameraQuad.transform.localPosition.z - 20));
		ht.Add("islocal",true);
		ht.Add("time",0.5f);
		ht.Add("easeType","easeInQuad");
		iTween.MoveTo(cameraQuad,ht);
	}




	public void Wcolor()
	{
		cameraL.backgroundColor = Color.white;
		cameraR.backgroundColor = Color.white;
	}


	public void Bcolor()
	{
		cameraL.backgroundColor = Color.black;
		cameraR.backgroundColor = Color.black;
	}


	public void ChangeWeapon(){
		audioPlay1();

		weapon.SwitchWeapon ();
	}


	public void FireWeapon(){
		weapon.LaunchWeapon ();
	}


	void Start ()
	{
		AllWeapon = true;


		AllWeaponON();

		Hashtable ht = new Hashtable();
		ht.Add("position", new Vector3(-6.326063f, 108.1621f, -5.37f));
		ht.Add("islocal", true);
		ht.Add("easeType", "easeInQuad");
		iTween.MoveTo(PurchaseView, ht);


		iTween.ScaleTo(PurchaseView, iTween.Hash("x", 0, "z", 0,"y", 0,"delay",0.5f));

		// Replaces any Inspector value with the first WeaponController on this object or its
		// children, after AllWeaponON has already run.
		weapon = transform.GetComponentInChildren(typeof(WeaponController)).GetComponent<WeaponController>();
	}



	void Update ()
	{
		// Fires on every frame the first touch is held still, so a steady finger gives continuous
		// fire, while a moving or new touch does not.
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Stationary)
		{
			if (weapon)
			{
				weapon.LaunchWeapon ();
			}
		}

		// Horizontal turns about y at TurnSpeed degrees per second and Vertical moves along the
		// current forward at Speed units per second, both scaled by deltaTime.
		transform.Rotate(new Vector3(0, Input.GetAxis("Horizontal") * TurnSpeed * Time.deltaTime, 0));

		transform.position += transform.forward * Input.GetAxis("Vertical") * Speed * Time.deltaTime;
	}
}
}
