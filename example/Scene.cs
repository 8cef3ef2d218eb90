/*
 * Builds the Main scene for Application.LoadLevel: Register maps the name to Build, and Build
 * creates every object, parents and places it, and wires the tank's fields to the objects it
 * drives. Objects are created in order, so anything assigned to a field, such as MainCamera or the
 * debug label, already exists when it is assigned. Private fields are reached through SetPrivate
 * by reflection.
 */
using System.Reflection;
using HWRWeaponSystem;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

// The scene "Main" as the editor would have saved it, with each field set as the inspector would.
public static class Scene
{
	public static void Register()
	{
		Application.RegisterLevel("Main", Build);
	}

	/// <summary>
	/// The object is active from its constructor, so SetActive(false) here runs before any
	/// component exists. Components added later to such an object get no Awake or OnEnable at that
	/// time.
	/// </summary>
	static GameObject Add(string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var added = new GameObject(name);
		if (parent)
			added.transform.parent = parent.transform;
		added.transform.localPosition = new Vector3(x, y, z);
		added.SetActive(active);
		return added;
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// The field must be declared on the target's runtime class itself, because reflection does not
	/// return the private fields of base classes.
	/// </summary>
	static void SetPrivate(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>
	/// The color effect starts off. The returned Camera, not the object, is what goes into the
	/// mover's cameraL and cameraR.
	/// </summary>
	static Camera EyeCamera(string name, GameObject parent)
	{
		var eye = Add(name, parent);
		eye.AddComponent<ColorCorrectionCurves>().enabled = false;
		return eye.AddComponent<Camera>();
	}

	static void Build()
	{
		var tank = Add("Tank", null);
		tank.AddComponent<AudioSource>();
		// On an active object AddComponent runs Awake and OnEnable at once, so the TankMover
		// fields set below are in place only from Start, which the first frame runs.
		var mover = tank.AddComponent<TankMover>();
		mover.audioClip1 = Clip("button");
		mover.audioClip2 = Clip("move");
		mover.audioClip3 = Clip("panel");
		mover.audioClip4 = Clip("restart");
		var headPart = mover.head_part = Add("HeadPart", tank, 0, 0, -0.5f);

		var cardboardMain = mover.cardBoardMain = Add("CardboardMain", null);
		cardboardMain.AddComponent<Cardboard>();
		var cardboardHead = mover.cardBoardHead = Add("CardboardHead", cardboardMain);
		cardboardHead.AddComponent<CardboardHead>();
		var mainCamera = mover.MainCamera = Add("MainCamera", cardboardHead);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mover.cameraL = EyeCamera("CameraL", mainCamera);
		mover.cameraR = EyeCamera("CameraR", mainCamera);
		mover.cameraQuad = Add("CameraQuad", mainCamera, 0, 0, 10);
		mover.cameraQuad.AddComponent<AutoScaleQuad>();
		mover.maskObject = Add("Mask", mainCamera, active: false);

		var scifiCanvas = mover.scifiCanvas = Add("ScifiCanvas", null);
		scifiCanvas.transform.localEulerAngles = new Vector3(0, 90, 0);
		scifiCanvas.AddComponent<AudioSource>();
		var canvasRotation = scifiCanvas.AddComponent<AutoCanvasRotation>();
		canvasRotation.MainCamera = mainCamera;
		canvasRotation.CardBoardObject = cardboardMain;
		canvasRotation.audioClip1 = Clip("recenter");
		mover.weaponNemeCanvas = Add("WeaponNameCanvas", null);
		// This text reaches TankHUD's private btnText further down, where the tests read the
		// weapon name.
		var weaponName = Add("WeaponName", mover.weaponNemeCanvas).AddComponent<Text>();
		mover.weaponSelectCanvas = Add("WeaponSelectCanvas", null, active: false);

		var purchaseView = mover.PurchaseView = Add("PurchaseView", null, -6.326063f, 108.6f, 0.4047063f);
		mover.PurchaseViewJ = Add("PurchaseViewJ", purchaseView, active: false);
		mover.PurchaseViewE = Add("PurchaseViewE", purchaseView, active: false);
		mover.PurchaseViewTHX = Add("PurchaseViewTHX", purchaseView, active: false);
		var debugLabel = Add("DebugLabel", purchaseView).AddComponent<Text>();
		mover.PurchaseStoreObject = Add("PurchaseStore", null);
		var store = mover.PurchaseStoreObject.AddComponent<WeaponStoreScript>();
		store.lockObject = Add("Lock", mover.weaponSelectCanvas);
		SetPrivate(store, "debugLabel", debugLabel);

		mover.directinalLight1 = Add("DirectionalLight1", null, active: false);
		mover.directinalLight2 = Add("DirectionalLight2", null, active: false);
		mover.directinalLight3 = Add("DirectionalLight3", null, active: false);
		mover.directinalLight4 = Add("DirectionalLight4", null, active: false);
		mover.directinalLight5 = Add("DirectionalLight5", null, active: false);

		// Prefabs stay inactive, out of the frame loop; their clones join it.
		var chain = Add("Chain", null, active: false);
		var chainDamage = chain.AddComponent<ChainDamage>();
		chainDamage.ChainObject = Add("Spark", null, active: false);
		chainDamage.TargetTag = new[] { "Enemy" };
		// Index 0 is M134 and index 1 is Chain, and SwitchWeapon steps through them in that order.
		headPart.AddComponent<WeaponController>().WeaponLists = new[] { Add("M134", null, active: false), chain };
		SetPrivate(headPart.AddComponent<TankHUD>(), "btnText", weaponName);
		// Two enemies lie ahead along +z and one lies behind. The chain test expects sparks only
		// at 30 and 60.
		Add("EnemyNear", null, 0, 0, 30).tag = "Enemy";
		Add("EnemyFar", null, 0, 0, 60).tag = "Enemy";
		Add("EnemyBehind", null, 0, 0, -30).tag = "Enemy";
	}
}
