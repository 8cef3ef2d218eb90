/*
 * Runs the Main scene under the engine classes and checks what each button, input and store answer
 * does to objects, fields and PlayerPrefs. The scene list, PlayerPrefs, Input, Application and
 * store flags are all static. The constructor therefore resets them and reloads the scene with two
 * seconds of frames before each test, and the assembly attribute stops tests from running at once.
 * Tests call handlers directly and advance time with Time.Run or Time.Frame.
 */
using System.Linq;
using HWRWeaponSystem;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	static readonly Vector3 zero = new Vector3(0, 0, 0);
	/// <summary>
	/// These are where startup is expected to leave HeadPart, built at (0, 0, -0.5), and
	/// PurchaseView, built at (-6.326063, 108.6, 0.4047063).
	/// </summary>
	static readonly Vector3 raised = new Vector3(0, 0.08051085f, 0.008046555f);
	static readonly Vector3 parked = new Vector3(-6.326063f, 108.1621f, -5.37f);

	public JobTests()
	{
		// DeleteAll also rewrites the prefs file next to the test assembly, so values saved by an
		// earlier test are gone before the scene loads.
		PlayerPrefs.DeleteAll();
		Input.touches.Clear();
		Input.axes.Clear();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.systemLanguage = SystemLanguage.English;
		StoreInventory.paysForTests = false;
		Scene.Register();
		Load();
	}

	static void Load()
	{
		Application.LoadLevel("Main");
		Time.Run(2);
	}

	static GameObject Get(string name) { return GameObject.scene.First(g => g.name == name); }
	static T C<T>(string name) { return Get(name).GetComponent<T>(); }
	static Transform At(string name) { return Get(name).transform; }
	static bool Active(string name) { return Get(name).activeSelf; }
	static TankMover Tank { get { return C<TankMover>("Tank"); } }
	static WeaponStoreScript Store { get { return C<WeaponStoreScript>("PurchaseStore"); } }
	/// <summary>
	/// Runs one frame first, so the text written during that frame's updates is what gets read.
	/// </summary>
	static string Label() { Time.Frame(); return C<Text>("WeaponName").text; }
	static float[] Sparks() { return GameObject.scene.Where(g => g.name == "Spark(Clone)").Select(g => g.transform.position.z).ToArray(); }
	static bool WeaponsUp() { return C<CardboardHead>("CardboardHead").weaponsUp; }
	static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

	[Fact]
	public void StartUpRaisesTheWeaponsParksThePanelAndOpensTheStore()
	{
		Near(raised, At("HeadPart").localPosition);
		Assert.True(Active("ScifiCanvas") && Active("WeaponSelectCanvas") && Active("Lock") && WeaponsUp());
		Assert.Equal(0, PlayerPrefs.Values["Weapon_On_Off"]);
		Near(parked, At("PurchaseView").localPosition);
		Near(zero, At("PurchaseView").localScale);
		Assert.Same(C<WeaponController>("HeadPart"), Tank.weapon);
		Assert.True(SoomlaStore.billingRuns && StoreInventory.goods.ContainsKey("all_weapon"));
		Assert.Equal("M134", Label());
	}

	[Fact]
	public void DriveTurnsThenMovesAlongTheHeading()
	{
		Input.axes["Horizontal"] = 1;
		Time.Run(0.9f);
		Input.axes["Horizontal"] = 0;
		Input.axes["Vertical"] = 1;
		Time.Run(1);
		// 0.9 s is 27 frames, so ending at yaw 90 means 100 degrees a second. At yaw 90
		// Transform.forward is (1, 0, 0), so reaching x 20 in 30 frames means 20 units a second.
		Assert.Equal(90, At("Tank").eulerAngles.y, 2);
		Near(new Vector3(20, 0, 0), At("Tank").position);
	}

	[Fact]
	public void FingerHeldStillFiresEveryFrameAndFireWeaponOnce()
	{
		At("Tank").Rotate(new Vector3(0, 45, 0));
		Input.touches.Add(new Touch { phase = TouchPhase.Stationary });
		Time.Run(0.1f);
		Input.touches.Clear();
		Tank.FireWeapon();
		Time.Run(0.1f);
		// Run(0.1) is 3 frames with the finger down, one clone each, and FireWeapon adds the
		// fourth. A clone's world yaw is HeadPart's, which sums the tank's 45 with HeadPart's own.
		Assert.Equal(4, GameObject.scene.Count(g => g.name == "M134(Clone)"));
		Near(At("HeadPart").position, At("M134(Clone)").position);
		Assert.Equal(45, At("M134(Clone)").eulerAngles.y);
	}

	[Fact]
	public void ChangeWeaponWrapsRoundAndM134SelectsByName()
	{
		// The index goes 0, 1, 0 through M134 and Chain. After a third step to Chain, M134 selects
		// index 0 by name.
		Tank.ChangeWeapon();
		Assert.Equal("Chain", Label());
		Tank.ChangeWeapon();
		Assert.Equal("M134", Label());
		Tank.ChangeWeapon();
		Tank.M134();
		Assert.Equal("M134", Label());
	}

	[Fact]
	public void ChainSparksAtEnemiesAheadInRangeOnceAndAgainOnReEnable()
	{
		Tank.ChangeWeapon();
		Tank.FireWeapon();
		Time.Frame();
		// Only the enemies at 30 and 60 lie ahead; the one behind at -30 gets no spark.
		Assert.Equal(new[] { 30f, 60f }, Sparks());
		var chain = Get("Chain(Clone)");
		var damage = chain.GetComponent<ChainDamage>();
		damage.Distance = 40;
		chain.SetActive(false);
		// Turning the object off and on calls OnEnable again. With Distance 40 only the enemy at
		// 30 is in range, so one spark is added.
		chain.SetActive(true);
		damage.Distance = 100;
		damage.NumberChain = 1;
		chain.SetActive(false);
		// With Distance 100 both enemies are in range, but NumberChain 1 allows only one spark,
		// again at 30.
		chain.SetActive(true);
		Assert.Equal(new[] { 30f, 60f, 30f, 30f }, Sparks());
	}

	[Fact]
	public void AllWeaponONLowersThenRaisesAndRepeatsMidTween()
	{
		Tank.AllWeaponON();
		Time.Run(1.2f);
		Assert.False(Active("HeadPart") || Active("WeaponSelectCanvas") || Active("WeaponNameCanvas") || WeaponsUp());
		Assert.Equal(1, PlayerPrefs.GetInt("Weapon_On_Off"));
		Tank.AllWeaponON();
		Time.Run(1.2f);
		Assert.True(Active("HeadPart") && Active("WeaponSelectCanvas") && Active("WeaponNameCanvas") && WeaponsUp());
		Near(raised, At("HeadPart").localPosition);
		Assert.Equal(0, PlayerPrefs.GetInt("Weapon_On_Off"));
		Tank.AllWeaponON();
		Time.Run(0.5f);
		// A press 0.5 s into the lowering still ends lowered and hidden, at HeadPart's built (0,
		// 0, -0.5).
		Tank.AllWeaponON();
		Time.Run(1.2f);
		Assert.False(Active("HeadPart"));
		Near(new Vector3(0, 0, -0.5f), At("HeadPart").localPosition);
	}

	[Fact]
	public void LightButtonsAndMaskEachToggleTheirOwnObject()
	{
		var presses = new System.Action[] { Tank.BlightON, Tank.ColorAon, Tank.ColorBon, Tank.ColorCon, Tank.MaskON };
		var names = new[] { 1, 2, 3, 4 }.Select(i => "DirectionalLight" + i).Append("Mask").ToArray();
		for (int i = 0; i < presses.Length; i++)
		{
			presses[i]();
			Assert.Equal(new[] { names[i] }, names.Where(Active));
			presses[i]();
			Assert.False(Active(names[i]));
		}
	}

	[Fact]
	public void NightVisionSwitchesBothEffectsAndDirectRender()
	{
		var effects = new[] { C<ColorCorrectionCurves>("CameraL"), C<ColorCorrectionCurves>("CameraR") };
		Tank.NightVisionON();
		Assert.True(effects.All(e => e.enabled) && !Cardboard.Controller.directRender);
		Tank.NightVisionON();
		Assert.True(effects.All(e => !e.enabled) && Cardboard.Controller.directRender);
	}

	[Fact]
	public void ZoomAndPanTweenTheQuad()
	{
		var quad = At("CameraQuad");
		quad.localPosition = new Vector3(1, 1, 10);
		// Starting from (1, 1, 10), a zoom ends 20 further along z with x and y at 0, and Pan then
		// brings z back to 10.
		Tank.Zoom();
		Time.Run(0.4f);
		Near(new Vector3(0, 0, 30), quad.localPosition);
		Tank.Pan();
		Time.Run(0.6f);
		Near(new Vector3(0, 0, 10), quad.localPosition);
		Tank.Zoom();
		Time.Run(0.2f);
		float z = quad.localPosition.z;
		// A zoom pressed 0.2 s into another replaces it and still adds 20 to where the quad is at
		// that moment.
		Tank.Zoom();
		Time.Run(0.4f);
		Assert.Equal(z + 20, quad.localPosition.z, 2);
	}

	[Fact]
	public void WcolorAndBcolorSetBothBackgrounds()
	{
		var cameras = new[] { C<Camera>("CameraL"), C<Camera>("CameraR") };
		Tank.Wcolor();
		Assert.All(cameras, c => Assert.Equal(new Color(1, 1, 1, 1), c.backgroundColor));
		Tank.Bcolor();
		Assert.All(cameras, c => Assert.Equal(new Color(0, 0, 0, 1), c.backgroundColor));
	}

	[Fact]
	public void VrONFlipsVRMode()
	{
		Tank.vrON();
		Assert.False(C<Cardboard>("CardboardMain").VRModeEnabled);
	}

	[Fact]
	public void RestartSceneReloadsAndKeepsPlayerPrefs()
	{
		var tank = Get("Tank");
		PlayerPrefs.SetInt("Purchased", 1);
		Tank.restartScene();
		// The reload builds new objects. Purchased survives it in PlayerPrefs, so the new Lock is
		// hidden after one frame.
		Time.Frame();
		Assert.NotSame(tank, Get("Tank"));
		Assert.False(Active("Lock"));
	}

	[Fact]
	public void PurchaseViewRecentresShowsThenThanksShrinksAndGoesBack()
	{
		At("CardboardHead").localEulerAngles = new Vector3(0, 30, 0);
		C<AutoCanvasRotation>("ScifiCanvas").leftRotateCanvas();
		Tank.ShowPurchaseView();
		// Within 1.5 s, showing the view also zeroes the head's yaw and turns the canvas back from
		// its left step to 90. English picks the E panel.
		Time.Run(1.5f);
		Near(zero, At("CardboardHead").localEulerAngles);
		Assert.Equal(90, At("ScifiCanvas").eulerAngles.y, 2);
		Assert.True(Active("PurchaseViewE") && !Active("PurchaseViewJ"));
		Near(new Vector3(-6.326063f, 108.6f, 0.4047063f), At("PurchaseView").localPosition);
		Near(new Vector3(1, 1, 1), At("PurchaseView").localScale);
		Tank.purchaseOK();
		// After purchaseOK the thanks panel stays at near full size for 3.3 s and hides within 0.3
		// s more. The view then shrinks to zero within a further second.
		Time.Run(3.3f);
		Assert.True(Active("PurchaseViewTHX") && At("PurchaseView").localScale.x > 0.9f);
		Time.Run(0.3f);
		Assert.False(Active("PurchaseViewTHX"));
		Time.Run(1);
		Near(zero, At("PurchaseView").localScale);
		Tank.purchaseNO();
		Time.Run(1.6f);
		Near(parked, At("PurchaseView").localPosition);
	}

	[Fact]
	public void PurchaseViewIsJapaneseForJapanese()
	{
		Application.systemLanguage = SystemLanguage.Japanese;
		Tank.ShowPurchaseView();
		Assert.True(Active("PurchaseViewJ") && !Active("PurchaseViewE"));
	}

	[Fact]
	public void PurchaseMessageStaysUnpaidRestoreLocksAndExceptionsShow()
	{
		Store.PurchaseMessage();
		Assert.True(Active("Lock"));
		Assert.False(PlayerPrefs.Values.ContainsKey("Purchased"));
		// Without paysForTests, BuyItem returns without paying. While billing runs,
		// RestoreTransactions reports success, and Purchased is then stored as 0 with Lock still
		// shown.
		Store.RestoreTransactions();
		Assert.Equal(0, PlayerPrefs.Values["Purchased"]);
		Assert.True(Active("Lock"));
		StoreInventory.goods.Clear();
		Store.PurchaseMessage();
		Assert.StartsWith("Exception: ", C<Text>("DebugLabel").text);
	}

	[Fact]
	public void PaidPurchaseUnlocksAndRestoreNeedsTheBillingService()
	{
		StoreInventory.paysForTests = true;
		Store.PurchaseMessage();
		Assert.False(Active("Lock"));
		Store.RestoreTransactions();
		Assert.False(Active("Lock"));
		Assert.Equal(1, PlayerPrefs.GetInt("Purchased"));
		SoomlaStore.StopIabServiceInBg();
		// With billing stopped, the restore is reported as failed, so Lock shows again and
		// Purchased drops to 0.
		Store.RestoreTransactions();
		Assert.True(Active("Lock"));
		Assert.Equal(0, PlayerPrefs.GetInt("Purchased"));
	}

	[Fact]
	public void CanvasStepsStackRecenterAndSendRecenter()
	{
		var rotation = C<AutoCanvasRotation>("ScifiCanvas");
		rotation.leftRotateCanvas();
		Time.Frame();
		rotation.leftRotateCanvas();
		Time.Run(1.2f);
		// Each step is 50 degrees, so two left steps from 90 end at -10 even though the second
		// comes one frame into the first turn.
		Assert.Equal(-10, At("ScifiCanvas").eulerAngles.y, 2);
		rotation.rightRotateCanvas();
		Time.Run(1.2f);
		Assert.Equal(40, At("ScifiCanvas").eulerAngles.y, 2);
		rotation.recenterCanvas();
		Time.Run(1.2f);
		Assert.Equal(90, At("ScifiCanvas").eulerAngles.y, 2);
		At("CardboardHead").localEulerAngles = new Vector3(0, 30, 0);
		rotation.sendRecenter();
		Near(zero, At("CardboardHead").localEulerAngles);
		// The five sounds are two left steps, one right step, the recenter and sendRecenter.
		Assert.Equal(5, C<AudioSource>("ScifiCanvas").playCount);
	}

	[Fact]
	public void QuadFlipsOnlyOnIPhoneAtStartAndOnEachExecute()
	{
		Get("CameraQuad").SendMessage("UpdateScale");
		Assert.Equal(1, At("CameraQuad").localScale.y);
		Application.platform = RuntimePlatform.IPhonePlayer;
		// On Linux, UpdateScale leaves y at 1. After reloading on iPhone, startup sets y to -1 and
		// UpdateScale flips it back to 1.
		Load();
		var quad = Get("CameraQuad");
		Assert.Equal(-1, quad.transform.localScale.y);
		quad.SendMessage("UpdateScale");
		Assert.Equal(1, quad.transform.localScale.y);
		Assert.Same(Camera.main, quad.GetComponent<AutoScaleQuad>().targetCamera);
	}
}
