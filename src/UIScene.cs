/*
 * Runs the menu scene as a singleton. Start, a coroutine, waits for the platform timer and then
 * either jumps into the tutorial level or opens the first window, starts the music and sometimes
 * the garage camera. The garage shows one car whose part IDs mirror the player data. LoadPlayerCar
 * syncs them, and each Change method skips a repeated ID, applies the new one to the car's setup
 * and records it. ShowWeapon and ShowCar swap between the car and the weapon box.
 */
using UnityEngine;
using System.Collections;

public class UIScene : Singleton<UIScene>{
	
	public Animation mainCamera;
	public Transform carRoot;
	public GameObject moodBox;
	
	internal Transform currentCar;
	internal LoadWeaponTexture weaponTexture;
	
	public CarRotation carRotation;
	
	internal int currentCarID = -1;
	internal int currentWheelID = -1;
	internal int currentVentID = -1;
	internal int currentOrID = -1;
	internal int currentFireID = -1;
	internal int currentWeaponID = -1;
	
	/// <summary>
	/// Static, so a value set before the scene loads picks the first window; Start switches it to
	/// the garage at tutorial state 2.
	/// </summary>
	public static WindowName nextWin = WindowName.MainWin;
	
	private IEnumerator Start () {
		
		// Polls once per frame until the timer reaches zero.
		while(Platform.GetTimeLeft() > 0){
			yield return null;
		}
		
		Quality currentQuailty = QualityManager.CurrentQuality;
		int state = Singleton<GameDataManager>.Instance.playerData.tutorialState;
		
		// States 0 and 1 start the tutorial match at level 0 and leave the menu without showing
		// any window.
		if(state <= 1){
			
			GameDataManager.isFirstEnter = true;
			TutorialManager.isInTut = true;
			MainWin.isFirst = true;
			
			// 开启新手教学
			GlobalData.level = 0;
			StoryModeInfoWin.SetLevelGloablData(CSVData.instance.levelData[0]);
			
			Loading.LoadToGame();
			yield break;
		}
		else if(state == 2){
			TutorialManager.isInTut = true;
			nextWin = WindowName.GarageWin;
		}
		mainCamera.GetComponent<UICamera>().enabled = true;
		
		// 播放背景音乐
		Singleton<AudioManager>.Instance.PlayBGM(0);
		
		//主界面
		Singleton<UIManager>.Instance.ShowWin(nextWin);
		
		if(nextWin == WindowName.GarageWin){
			ShowGarageCamera();
			if(state == 2){	// 引导第3步
				Singleton<TutorialManager>.Instance.ShowGarage();
			}
		}
		
		Singleton<AudioManager>.Instance.InitUIAudio();

		yield return Yielder.GetWaitForSeconds(0.1f);
		Platform.HideFakeLoading();
	}
	
	public void LoadPlayerCar(){
		
		PlayerData p = Singleton<GameDataManager>.Instance.playerData;
		
		// A new car loads with the saved parts, so the part IDs are set before ChangeCar;
		// otherwise only parts that differ are reapplied.
		if(currentCarID != p.carID){
			
			currentWheelID = p.wheelID;
			currentVentID = p.ventID;
			currentOrID = p.orID;
			currentFireID = p.fireID;
			
			ChangeCar(p.carID);
			InitCar();
		}
		else{
			if(currentWheelID != p.wheelID){
				ChangeWheel(p.wheelID);
			}
			if(currentOrID != p.orID){
				ChangeOrnament(p.orID);
			}
			if(currentVentID != p.ventID){
				ChangeVent(p.ventID);
			}
		}
		
		ShowCar();
		ShowBoostFire(false);

		// Raises maxBP when this setup's BP beats it; it is never lowered here.
		int bp = Singleton<GameDataManager>.Instance.GetBPValue(currentCarID,currentWheelID,currentVentID,currentOrID);
		if(Singleton<GameDataManager>.Instance.playerData.maxBP<bp){
			Singleton<GameDataManager>.Instance.playerData.maxBP = bp;
		}
	}
	
	void InitCar(){
		currentCar.parent = carRoot;
		currentCar.localPosition = Vector3.zero;
		currentCar.localRotation = Quaternion.identity;
		
		RGKCar_Setup car = currentCar.GetComponent<RGKCar_Setup>();
		if(car.carSize == CarSize.Big){
			currentCar.localScale = new Vector3(0.85f, 0.85f, 0.85f);
		}
		else{
			currentCar.localScale = Vector3.one;
		}
		
		Rigidbody rigi = currentCar.rigidbody.rigidbody;
		// No gravity and all motion frozen keep the physics car still on its display spot.
		rigi.useGravity = false;
		rigi.constraints = RigidbodyConstraints.FreezePosition |
			RigidbodyConstraints.FreezeRotationX |
			RigidbodyConstraints.FreezeRotationY |
		RigidbodyConstraints.FreezeRotationZ;
	}
	
	// 改变车
	public void ChangeCar(int carID){
		if(currentCarID == carID){
			return;
		}
		
		if(currentCar){
			Destroy(currentCar.gameObject);
		}
		
		// Loads with the current part IDs, so callers set those first, as LoadPlayerCar does.
		currentCar = CarManager.LoadShowingCar(carID, currentWheelID, currentVentID, currentOrID, true);
		InitCar();
		
		currentCarID = carID;
		
		// Unbought cars show without their main color until PlayBuyCarEffect restores it.
		if(!Singleton<GameDataManager>.Instance.playerData.hasBoughtCar[carID]){
			SetCarMainColor colorSetter = currentCar.GetComponentInChildren<SetCarMainColor>();
			
			if(colorSetter){
				colorSetter.EnableCarColor(false);
			}
		}
		
		Debug.LogError("CurrCarId: "+currentCarID);
	}
	
	// 改变轮子
	public void ChangeWheel(int wheelIdx){
		
		if(currentWheelID == wheelIdx){
			return;
		}
		
		// Each part change needs a loaded currentCar with an RGKCar_Setup.
		RGKCar_Setup car = currentCar.GetComponent<RGKCar_Setup>();
		car.ChangeWheel(wheelIdx);
		
		currentWheelID = wheelIdx;
		
		Debug.LogError("CurrWheelId: "+currentWheelID);
	}
	
	// 改变引擎出气口
	public void ChangeVent(int idx){
		if(currentVentID == idx){
			return;
		}
		
		RGKCar_Setup car = currentCar.GetComponent<RGKCar_Setup>();
		car.ChangeVent(idx);
		currentVentID = idx;
		
		Debug.LogError("CurrVentId: "+currentVentID);
	}
	
	// 改变饰品
	public void ChangeOrnament(int idx){
		if(currentOrID == idx){
			return;
		}
		
		RGKCar_Setup car = currentCar.GetComponent<RGKCar_Setup>();
		car.ChangeOrnament(idx);
		currentOrID = idx;
		
		Debug.LogError("CurrOrnamentId: "+currentOrID);
	}
	
	public void ShowGarageCamera(){
		// The garage and main views play the same camera animation forward and in reverse.
		ActiveAnimation.Play(mainCamera, AnimationOrTween.Direction.Forward);
	}
	
	public void ShowMainWin(){
		ActiveAnimation.Play(mainCamera, AnimationOrTween.Direction.Reverse);
	}
	
	public void ShowBoostFire(bool isBoost){
		RGKCar_Setup car = currentCar.GetComponent<RGKCar_Setup>();
		// false shows the normal engine fire, which LoadPlayerCar uses after showing the car.
		if(isBoost){
			car.SetupBoostFire();
		}
		else{
			car.SetEngineFire();
		}
	}
	
	public void ChangeFireID(int id){
		if(currentFireID == id){
			return;
		}
		RGKCar_Setup car = currentCar.GetComponent<RGKCar_Setup>();
		car.ChageBoostFireID(id);
		
		currentFireID = id;
		
		Debug.LogError("CurrFireId: "+currentFireID);
	}
	
	public void ShowWeapon(){
		if(currentCar.gameObject.active){
			currentCar.gameObject.SetActiveRecursively(false);
		}
		currentWeaponID = Singleton<GameDataManager>.Instance.playerData.weaponID;

		if(!moodBox.active){
			moodBox.gameObject.SetActiveRecursively(true);
			// weaponTexture is found on the first show, so ChangeWeapID needs ShowWeapon to have
			// run.
			if(!weaponTexture){
				weaponTexture = moodBox.GetComponentInChildren<LoadWeaponTexture>();
			}
		}
	}
	
	public void ShowCar(){
		if(!currentCar.gameObject.active){
			currentCar.gameObject.SetActiveRecursively(true);
		}
		if(moodBox.active){
			moodBox.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void ChangeWeapID(int id){
		if(currentWeaponID == id){
			return;
		}
		weaponTexture.LoadTexture(id);
		currentWeaponID = id;
		
		Debug.LogError("CurrWeaponId: "+currentWeaponID);
	}
	
	public ParticleSystem buyCarEffect;
	
	public void PlayBuyCarEffect(){
		if(!buyCarEffect.gameObject.active){
			buyCarEffect.gameObject.SetActiveRecursively(true);
		}
		buyCarEffect.Play();
		
		// ChangeCarColor is invoked by name 0.3 s later, so renaming it breaks this call.
		Invoke("ChangeCarColor", 0.3f);
	}
	
	public void ChangeCarColor(){
		SetCarMainColor colorSetter = currentCar.GetComponentInChildren<SetCarMainColor>();
		
		if(colorSetter){
			colorSetter.EnableCarColor(true);
		}
	}
}
