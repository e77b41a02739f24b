/*
 * Menu-scene helpers of UIManager: they swap lit and unlit shaders on the two role models, flag
 * affordable guns, restart position and scale tweens, set the same trigger on two animators, and
 * run a timed sound and camera-shake sequence for the role gift screen. Open pages push their
 * close action onto _forwardPages, and DeletePageFun runs and pops the top entry. Each Show method
 * therefore relies on the back handling to call its paired Exit method.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour
{
		/// <summary>
		/// Only the first material of each renderer is changed; a light id of 0 lights the woman
		/// models and leaves the man models unlit, and any other id swaps them.
		/// </summary>
		public void ChangeRoleShade ()
		{
				if (_exchangeRoleLightId == 0) {
						for(int i = 0;i < _womanRender.Length;i ++)
						{
							_womanRender [i].renderer.materials [0].shader = Shader.Find ("Diffuse");
						}
						for(int i = 0;i < _manRender.Length;i ++)
						{
							_manRender [i].renderer.materials [0].shader = Shader.Find ("Unlit/Texture");
						}
				} else {
						for(int i = 0;i < _womanRender.Length;i ++)
						{
							_womanRender [i].renderer.materials [0].shader = Shader.Find ("Unlit/Texture");
						}
						for(int i = 0;i < _manRender.Length;i ++)
						{
							_manRender [i].renderer.materials [0].shader = Shader.Find ("Diffuse");
						}
				}
		}

		public void JudgeHaveNewGunCanBuy ()
		{
				// Checks gun indices 0 to 15, so _gunIsBuy, gundata and _newGunCanBuyMark need at
				// least 16 entries; indices 6, 10 and 12 always get their mark hidden.
				for(int i = 0;i < 16;i ++)
				{
						if(PlayerState.self._gunIsBuy[i] == 0 && (i != 6 && i != 10 && i != 12))
						{
								// A gold price of zero or less means the gun is priced in
								// diamonds; for example, gold 0, diamond price 50 and 60 diamonds
								// owned shows the mark.
								if(GunDataManager.self.gundata[i].gunBuyGold <= 0)
						  {
									if(PlayerState.self._diamondNum >= GunDataManager.self.gundata[i].gunBuyDiamond)
								 {
										self._newGunCanBuyMark[i].SetActive(true);
								 }else
								 {
										self._newGunCanBuyMark[i].SetActive(false);
								 }
						  }else
						  {
									if(PlayerState.self._goldNum >= GunDataManager.self.gundata[i].gunBuyGold)
								 {
										self._newGunCanBuyMark[i].SetActive(true);
								 }else
								 {
										self._newGunCanBuyMark[i].SetActive(false);
								 }
						  }
						}else
						{
								self._newGunCanBuyMark[i].SetActive(false);
						}
				}
		}

		/// <summary>
		/// Needs a TweenPosition on go; resetting before PlayForward makes every call restart from
		/// the new start point rather than continue the old tween.
		/// </summary>
		public void ChangeRolePosition (GameObject go, float x1, float y1, float z1, float x2, float y2, float z2)
		{
				go.GetComponent<TweenPosition> ().from = new Vector3 (x1, y1, z1);
				go.GetComponent<TweenPosition> ().to = new Vector3 (x2, y2, z2);
				go.GetComponent<TweenPosition> ().ResetToBeginning ();
				go.GetComponent<TweenPosition> ().PlayForward ();
		}

		public void ChangeRoleScale (GameObject go, float x1, float y1, float z1, float x2, float y2, float z2)
		{
				go.GetComponent<TweenScale> ().from = new Vector3 (x1, y1, z1);
				go.GetComponent<TweenScale> ().to = new Vector3 (x2, y2, z2);
				go.GetComponent<TweenScale> ().ResetToBeginning ();
				go.GetComponent<TweenScale> ().PlayForward ();
		}

		/// <summary>
		/// The same trigger is set on ani[0] and ani[1], so both animators must exist; the other
		/// three Set methods follow this pattern.
		/// </summary>
		public void SetPistolTrigger ()
		{
				ani [0].SetTrigger ("pistolaim");
				ani [1].SetTrigger ("pistolaim");
		}

		public void SetRifleTrigger ()
		{
				ani [0].SetTrigger ("rifleaim");
				ani [1].SetTrigger ("rifleaim");
		}

		public void SetShotGunTrigger ()
		{
				ani [0].SetTrigger ("shotgunshoot");
				ani [1].SetTrigger ("shotgunshoot");
		}

		public void SetRocketTrigger ()
		{
				ani [0].SetTrigger ("rocketshoot");
				ani [1].SetTrigger ("rocketshoot");
		}

		public void DelayControlHuoJianDanMove ()
		{
				// Detaching makes the object stop following its parent. Each call moves it only
				// one frame's worth, 40 units per second along its local back direction, so it
				// must be called every frame.
				_huoJianDanObj.transform.SetParent (null);
				_huoJianDanObj.transform.Translate (-Vector3.forward * Time.deltaTime * 40);
		}

		public void ActionOfEnterRoleGiftInterface ()
		{
				// Coroutines are started by name, so they can also be stopped by name.
				StartCoroutine ("DelayChangeGunModel1", 3.5f);
				StartCoroutine ("DelayShowExitBtn");
				_canShowHeart2 = true;
				_showHeartTimer2 = 0.0f;
				_showAutoHeartTimer2 = 0.0f;
				_canPlayJiguangEffect = true;
				StartCoroutine ("DelayPlayJiguangEffect");
				_jiguangEffectTimer = 0.0f;

				// Start order does not set playback order; the delays do: sounds at 0.2, 0.21,
				// 2.45, 3.6, 4.0, 4.8, 6.5 and 9.0 seconds, camera shake at 6.6.
				StartCoroutine ("DelayPlayWomanAppear");
				StartCoroutine ("DelayPlayLuanShe");
				StartCoroutine ("DelayPlayChaQiang");
				StartCoroutine ("DelayPlayBaiPao");
				StartCoroutine ("DelayPlayWomanJiaoSheng");
				StartCoroutine ("DelayPlayKaiPao");
				StartCoroutine ("DelayPlayBaoZha");
				StartCoroutine ("DelayPlayBeautiful");
				StartCoroutine ("DelayShakeCamera");
		}

		IEnumerator DelayPlayWomanAppear ()
		{
				yield return new WaitForSeconds (0.2f);
				audio.PlayOneShot (AudioControl.self._uiAudios [12]);
		}

		IEnumerator DelayPlayLuanShe ()
		{
				yield return new WaitForSeconds (0.21f);
				// Plays through the Main Camera's AudioSource, so it overlaps the sound started
				// 0.01 seconds earlier on this object's source instead of sharing it.
				GameObject.Find ("Main Camera").GetComponent<AudioSource> ().audio.PlayOneShot (AudioControl.self._uiAudios [13]);
		}

		IEnumerator DelayPlayChaQiang ()
		{
				yield return new WaitForSeconds (2.45f);
				audio.PlayOneShot (AudioControl.self._uiAudios [14]);
		}

		IEnumerator DelayPlayBaiPao ()
		{
				yield return new WaitForSeconds (3.6f);
				audio.PlayOneShot (AudioControl.self._uiAudios [15]);
		}

		IEnumerator DelayPlayWomanJiaoSheng ()
		{
				yield return new WaitForSeconds (4.8f);
				audio.PlayOneShot (AudioControl.self._uiAudios [16]);
		}

		IEnumerator DelayPlayKaiPao ()
		{
				yield return new WaitForSeconds (4.0f);
				audio.PlayOneShot (AudioControl.self._uiAudios [17]);
		}

		IEnumerator DelayPlayBaoZha ()
		{
				yield return new WaitForSeconds (6.5f);
				audio.PlayOneShot (AudioControl.self._uiAudios [18]);
		}

		IEnumerator DelayPlayBeautiful ()
		{
				yield return new WaitForSeconds (9.0f);
				audio.PlayOneShot (AudioControl.self._uiAudios [10]);
		}

		IEnumerator DelayShakeCamera ()
		{
				yield return new  WaitForSeconds (6.6f);
				// Shakes for 0.3 seconds with strength 50, 100, 100, vibrato 80 and randomness 30,
				// with snapping on, just after the 6.5-second sound.
				gameObject.transform.FindChild ("Camera").transform.DOShakePosition (0.3f, new Vector3 (50, 100, 100), 80, 30, true);
		}
		//管理退出键
		public void AddPageFun (System.Action action)
		{
				// Pushes the close action of the page just opened; the last action pushed is the
				// first one DeletePageFun runs.
				_forwardPages.Add (action);
		}

		public void DeletePageFun ()
		{
				// An empty stack does nothing.
				if (_forwardPages.Count > 0) {
						// Runs the top close action. ExitGameFun is never popped, so it stays on
						// the stack and runs on every later back request that reaches it.
						_forwardPages [_forwardPages.Count - 1] ();
						// Delegate equality compares target and method. Remove then drops the
						// first equal entry in the list, which is the top one unless the same
						// action was pushed twice.
						if (_forwardPages [_forwardPages.Count - 1] != ExitGameFun)
								_forwardPages.Remove (_forwardPages [_forwardPages.Count - 1]);
				} else {
						return;
				}
		}

		public void GetThingPageEscFun (System.Action action)
		{
				// Replaces the top entry with action, so the stack must not be empty here or the
				// index is out of range.
				_forwardPages.Remove (_forwardPages [_forwardPages.Count - 1]);
				AddPageFun (action); 
				_canEscActivel = false;
				StartCoroutine (DelaySetCanActiveOtherBtn (0.51f));
		}

		public void ShowRoleHeadImage ()
		{
				// _idOfShowRoleInfo must be 0 or 1; 1 minus the id picks the other image, so id 1
				// shows image 1 and hides image 0.
				_roleHeadImages [PlayerState.self._idOfShowRoleInfo].SetActive (true);
				_roleHeadImages [1 - PlayerState.self._idOfShowRoleInfo].SetActive (false);
		}

		//主界面帮助界面
		public void ShowHelpInterface ()
		{
				// Open sounds use clip 4 and close sounds clip 5. Registering the Exit method lets
				// the back handling close the page.
				audio.PlayOneShot (AudioControl.self._uiAudios [4]);
				_helpPage.SetActive (true);
				AddPageFun (ExitHelpInterface);
		}

		public void ExitHelpInterface ()
		{
				audio.PlayOneShot (AudioControl.self._uiAudios [5]);
				_helpPage.SetActive (false);
		}
		//主界面关于界面
		public void ShowAboutInterface ()
		{
				audio.PlayOneShot (AudioControl.self._uiAudios [4]);
				_aboutPage.SetActive (true);
				AddPageFun (ExitAboutInterface);
		}

		public void ExitAboutInterface ()
		{
				audio.PlayOneShot (AudioControl.self._uiAudios [5]);
				_aboutPage.SetActive (false);
		}
		//游戏大厅按钮
		public void MoreGameBtnFun ()
		{
				// The more-games screen opens only when the SDK reports it has one.
				if (PaymentSDK.getInstance.haveMoreGame ()) {
						PaymentSDK.getInstance.startMoreGame ();
				}
		}
		//主界面兑换界面
		public void ShowDuiHuanInterface ()
		{
				_duiHuanPage.SetActive (true);
				AddPageFun (ExitDuiHuanInterface);
		}

		public void ExitDuiHuanInterface ()
		{
				_duiHuanPage.SetActive (false);
		}
		//兑换界面
		public void DuiHuanDoneBtn ()
		{
				// The code is read before the page is closed through the stack, and only then
				// passed to getCdKey.
				_duiHuanCdk = _inputCdk.text;
				DeletePageFun ();
				AldeniaManager.self.getCdKey (_duiHuanCdk);
		}
		//主界面礼包是否显示
		public void JudgeExistOfGunGift ()
		{
				// Once guns 7, 8 and 13 are all bought, gift 1 and entry 5 are marked as bought
				// and their buttons hidden. Nothing is cleared or shown if any of the three is
				// missing.
				if (PlayerState.self._gunIsBuy [7] == 1 && PlayerState.self._gunIsBuy [8] == 1 && PlayerState.self._gunIsBuy [13] == 1) {
						PlayerState.self._fourGiftsIsBuy [1] = 1;
						PlayerState.self._giftsIsHaveBuy [1] = 1;
						PlayerState.self._giftsIsHaveBuy [5] = 1;
						self._giftsBtn [1].SetActive (false);
						self._giftsBtn [5].SetActive (false);
				}
		}
}
