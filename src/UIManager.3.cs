/*
 * Drives several menu screens: the diamond and gold top-up pages opened over the current page,
 * gift pack purchases settled through a payment callback, the bag's gun-type tabs, chapter
 * browsing with arrow-driven slide and scale animations, the hell difficulty toggle, and the level
 * preparation page with its recommended gun and rewards. The page on screen is the last entry of
 * _interfaceId; opening a top-up page hides that entry and exiting shows the same entry again, so
 * the list must not change while the top-up page is open. Chapter switching is locked by
 * _canClickLeftOrRightBtn, which only DelayAppearChapter releases. Choosing a level stores and
 * saves _curLevelId first, and every later lookup into LevelDataManager and PlayerState uses that
 * id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

public partial class UIManager : MonoBehaviour {

    /// <summary>
    /// 上三个界面时  闪光效果界面的左右翻
    /// </summary>
    /// <param name="go"></param>
    public void ChangeInterfaceRotation(GameObject go)
    {
        // Sets the tween to turn from -90 degrees around Y (edge-on) back to zero.
        // ResetToBeginning comes before PlayForward so a tween that has already finished still
        // replays the whole flip from the edge-on pose.
        go.GetComponent<TweenRotation>().@from = new Vector3(0, -90, 0);
        go.GetComponent<TweenRotation>().to = Vector3.zero;
        go.GetComponent<TweenRotation>().ResetToBeginning();
        go.GetComponent<TweenRotation>().PlayForward();
    }

    /// <summary>
    /// 返回钻石转账界面——————在主界面上面打开钻石界面而已
    /// </summary>
    public void DiamondTransferInterface()
    {
        // ExitDiamondTransferInterface is handed to AddPageFun before the current page is hidden.
        // The exit method shows _interfaceId's last entry again, so that entry must still be the
        // page hidden here.
        AddPageFun(delegate { ExitDiamondTransferInterface(); });
        _interfaceId[_interfaceId.Count - 1].SetActive(false);

        _diamondTransferPage.SetActive(true);
    }
	/// <summary>
	/// 退出钻石界面,此函数在打开钻石界面页面上的退出按钮、导入界面退出按钮调用
	/// </summary>
	public void ExitDiamondTransferInterface(){
		// Reverses DiamondTransferInterface: hides the top-up page and shows the page underneath
		// again.
		audio.PlayOneShot(AudioControl.self._uiAudios[1]);

		_diamondTransferPage.SetActive (false);
		_interfaceId[_interfaceId.Count-1].SetActive(true);
		if(_interfaceId[_interfaceId.Count-1]==_gunInfomationUpgradePageObj){//这里也要做，因为打开打开钻石的时候已经把枪模型关掉了，退出请记得把它打开
			// _oldGunId must still index the model that was showing when the page was left.
			_gunModels[_oldGunId].SetActive (true);
		}

	}

	/// <summary>
	/// 点击钻石转账界面导入界面退出按钮
	/// </summary>
	public void DiamondTransferInterfaceDone(){
		
		// List.Remove deletes the first element equal to the last one, so with duplicate entries
		// an earlier copy is the one removed. An empty list makes Count - 1 equal -1, and the
		// indexer throws.
		_forwardPages.Remove (_forwardPages [_forwardPages.Count - 1]);

		_diamondTransferPage.SetActive (false);
		// Goes to page 7 directly instead of showing the page hidden under the top-up page.
		ToEveryInterface (7);
		

		audio.PlayOneShot(AudioControl.self._uiAudios[4]);
	}
	/// <summary>
	/// 购买图标后的效果ID:Id(0->1顶端礼盒 1->2店铺标志 2->3英才礼包 3->4满福礼盒 4->5峰值礼盒 5->6财神礼包)
    /// 这个函数中还有获得物品界面弹框的 图标等效果
	/// </summary>
	/// <param name="buyId">Buy identifier.</param>
	public void BuyDiamondAndGoldFun(int buyId){
		// Each known pack passes product number buyId + 1 to Payment.SetBuy with a delegate. The
		// currency is granted and the popup is filled only inside that delegate. For example,
		// buyId 4 sends product 5 and the delegate adds 888888 diamonds and 68888 gold.
		audio.PlayOneShot(AudioControl.self._uiAudios[5]);

		switch(buyId){
		case 2://标准礼包
			// buyId 2 sends product 3 and grants 20000 diamonds.
			Payment.self.SetBuy(buyId + 1, delegate
			{
				
				SetDiamondAdd(20000);

				GetGoldOrDiamondShowInfo(buyId);
				audio.PlayOneShot(AudioControl.self._uiAudios[3]);
				// _gotThingsPageObjs[2] is one popup shared by every pack, so the unused currency
				// icon is switched off explicitly. Otherwise it could stay visible from an earlier
				// purchase.
				_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._diamondImage.SetActive(true);
				_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._diamondImage.GetComponent<RectTransform>().localPosition= new Vector3(-12,-5,0);
				_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._goldImage.SetActive(false);

				// The ChargeLog with uiPos 3 goes to ChargeControl with the same product number
				// that was sent to SetBuy.
				var chargeData = new ChargeLog();
				chargeData.uiPos=3;
				PlayerState.self.ChargeControl(buyId+1,chargeData);
				

			});
			break;
		case 3://英才礼包
			Payment.self.SetBuy(buyId + 1, delegate
			{
				// buyId 3 sends product 4 and grants 180000 diamonds. The popup setup is the same
				// as for buyId 2.
				SetDiamondAdd(180000);
				GetGoldOrDiamondShowInfo(buyId);
				audio.PlayOneShot(AudioControl.self._uiAudios[3]);
					_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._diamondImage.SetActive(true);
					_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._diamondImage.GetComponent<RectTransform>().localPosition= new Vector3(-12,-5,0);
					_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._goldImage.SetActive(false);

				var chargeData = new ChargeLog();
				chargeData.uiPos=3;
				PlayerState.self.ChargeControl(buyId+1,chargeData);

			});
			break;
		case 0://豪华礼包
			Payment.self.SetBuy(buyId + 1, delegate
			{
				
				// buyId 0 sends product 1 and grants 4000 gold. The gold icon takes the
				// single-icon position at x -12.
				SetGoldsAdd(4000);
				GetGoldOrDiamondShowInfo(buyId);
				audio.PlayOneShot(AudioControl.self._uiAudios[3]);
				_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._goldImage.SetActive(true);
				_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._goldImage.GetComponent<RectTransform>().localPosition= new Vector3(-12,-5,0);
				_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._diamondImage.SetActive(false);

				var chargeData = new ChargeLog();
				chargeData.uiPos=3;
				PlayerState.self.ChargeControl(buyId+1,chargeData);
				

			});
			break;
		case 1://金币满袋
			Payment.self.SetBuy(buyId + 1, delegate
			{
				
				// buyId 1 sends product 2 and grants 42000 gold.
				SetGoldsAdd(42000);
				GetGoldOrDiamondShowInfo(buyId);
				audio.PlayOneShot(AudioControl.self._uiAudios[3]);
				_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._goldImage.SetActive(true);
				_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._goldImage.GetComponent<RectTransform>().localPosition= new Vector3(-12,-5,0);
				_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._diamondImage.SetActive(false);

				var chargeData = new ChargeLog();
				chargeData.uiPos=3;
				PlayerState.self.ChargeControl(buyId+1,chargeData);
				

			});
			break;
		case 4://发财礼包
			Payment.self.SetBuy(buyId + 1, delegate
			{
				
				// The only pack that grants both currencies. The two icons are spread apart, with
				// the diamond at x -117 and the gold at x 92, instead of sharing the centred x -12
				// spot.
				SetDiamondAdd(888888);
				SetGoldsAdd(68888);
				GetGoldOrDiamondShowInfo(buyId);
				audio.PlayOneShot(AudioControl.self._uiAudios[3]);
				_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._goldImage.SetActive(true);
				_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._goldImage.GetComponent<RectTransform>().localPosition= new Vector3(92,-5,0);
				_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._diamondImage.SetActive(true);
				_gotThingsPageObjs[2].GetComponent<GetThingInfo>()._diamondImage.GetComponent<RectTransform>().localPosition= new Vector3(-117,-5,0);

				var chargeData = new ChargeLog();
				chargeData.uiPos=3;
				PlayerState.self.ChargeControl(buyId+1,chargeData);
				

			});
			break;
		default:
			break;
		}
		// Runs right after the switch for every buyId, unknown ones included. If SetBuy invokes
		// its delegate later, the amounts added there are not part of this save.
		PlayerState.self.CurDataSave();
		
	}



	/// <summary>
	/// 打开金币界面，因为两个界面相同，所以用同一个方法，只是显示不一样
	/// </summary>
	public void GoldTransferInterface(){
		// Mirrors DiamondTransferInterface for the gold page, with the same rule that
		// _interfaceId's last entry must be unchanged when ExitGoldTransferInterface runs.
		AddPageFun(delegate { ExitGoldTransferInterface(); });
		    _interfaceId[_interfaceId.Count - 1].SetActive(false);
		_goldTransferPage.SetActive (true);
	}
	
	/// <summary>
	/// 退出金币界面,此函数在打开金币界面页面上的退出按钮、导入界面退出按钮调用
	/// </summary>
	public void ExitGoldTransferInterface(){
		audio.PlayOneShot(AudioControl.self._uiAudios[1]);

		_goldTransferPage.SetActive (false);
	    _interfaceId[_interfaceId.Count - 1].SetActive(true);
	    if(_interfaceId[_interfaceId.Count-1]==_gunInfomationUpgradePageObj){//这里也要做，因为打开打开金币的时候已经把枪模型关掉了，退出请记得把它打开
	        _gunModels[_oldGunId].SetActive (true);
	    }

	}
	/// <summary>
	/// 点击金币转账界面导入界面退出按钮
	/// </summary>
	public void  GoldTransferInterfaceDone(){
		// Same List.Remove behaviour as in DiamondTransferInterfaceDone: the first equal entry is
		// removed, and an empty list throws.
		_forwardPages.Remove (_forwardPages [_forwardPages.Count - 1]);

		_goldTransferPage.SetActive (false);
		ToEveryInterface (7);
		
		
		audio.PlayOneShot(AudioControl.self._uiAudios[4]);
	}
	//当点击枪背包界面枪类型按钮时调用——typeid:0->手枪,1->步枪,2->机枪,3->霰弹枪
	public void BagInterfaceGunTypeBtnsFun(int typeid){
		// Scrolls the gun grid to a fixed y for each tab: 0 to -918.5, 1 to -614, 2 to 306. Any
		// other value, including 3 and out-of-range ids, goes to 918.5.
		audio.PlayOneShot(AudioControl.self._uiAudios[5]);
		RectTransform gunGridRect=_bagGunGrid.GetComponent<RectTransform>();
		if (typeid == 0) {
			gunGridRect.localPosition=new Vector3(gunGridRect.localPosition.x,-918.5f,0);
		} else if (typeid == 1) {
			gunGridRect.localPosition=new Vector3(gunGridRect.localPosition.x,-614,0);
		} else if (typeid == 2) {
			gunGridRect.localPosition=new Vector3(gunGridRect.localPosition.x,306,0);
		} else {
			gunGridRect.localPosition=new Vector3(gunGridRect.localPosition.x,918.5f,0);
		}
		// Sprite 1 marks the selected tab and sprite 0 marks the rest. A typeid outside the button
		// array leaves every tab unmarked.
		for(int i=0;i<_bagGunTypeBtnsObjs.Length;i++){
			if(i==typeid){
				_bagGunTypeBtnsObjs[i].GetComponent<Image>().sprite=_gunDetailTypeBtnMarkImage[1].sprite;
			}else{
				_bagGunTypeBtnsObjs[i].GetComponent<Image>().sprite=_gunDetailTypeBtnMarkImage[0].sprite;
			}
		}
	
	}

	/// <summary>
	/// 进入关卡界面时需要父物体挂到开始界面父物体上的三个按钮让在开始界面四周滚动，因为iTween不能过快，所以切换场景的时候把此父物体下移一段距离
	/// </summary>
	public void DisappearPart1(){
		// Moves _part1Obj to world y 2.5 over 0.5 seconds. AppearPart1 brings it back to y 0.35.
		MoveTo (0,2.5f,0.5f,_part1Obj);
	}
	/// <summary>
	/// 退出关卡界面时需要父物体挂到开始界面父物体上的三个按钮让在开始界面四周滚动，因为iTween不能过快，所以切换场景的时候把此父物体上移一段距离
	/// </summary>
	public void AppearPart1(){
		MoveTo (0,0.35f,0.5f,_part1Obj);
	}
	/// <summary>
	/// 使用iTween插件把物体移动到指定位置
	/// </summary>
	/// <param name="desX"></param>
	/// <param name="desY"></param>
	/// <param name="time"></param>
	/// <param name="go"></param>
	public void MoveTo(float desX,float desY,float time,GameObject go){
		// Only x, y and time go into the iTween hash, so z is left as it was.
		Hashtable data = new Hashtable();
		data.Add ("x", desX);
		data.Add ("y", desY);
		data.Add ("time", time);
		iTween.MoveTo (go, data);
	}

	/// <summary>
	/// 进入已经完成界面
	/// </summary>
	public void MoveTaskInterface(GameObject go,float x1,float x2){
		// Keeps the object's current local y and slides only x, from x1 to x2. ResetToBeginning
		// lets the slide replay after an earlier run.
		go.GetComponent<TweenPosition>().@from=new Vector3(x1,go.GetComponent<RectTransform>().localPosition.y,0);
		go.GetComponent<TweenPosition>().to=new Vector3(x2,go.GetComponent<RectTransform>().localPosition.y,0);
		go.GetComponent<TweenPosition>().ResetToBeginning();
		go.GetComponent<TweenPosition>().PlayForward();
	}
	/// <summary>
	/// 任务界面成就未完成界面按钮
	/// </summary>
	public void TaskInterfaceUnAchievementBtn(){
		audio.PlayOneShot(AudioControl.self._uiAudios[5]);

		// Makes the unachieved panel's image opaque and the achieved panel's image transparent,
		// then moves the achieved panel to sibling index 0 so it draws first, beneath its
		// siblings. The active tab button is enlarged to 1.2.
		_unAchievementPanel.GetComponent<Image>().color=new Color(0,0,0,1);
		_achievementPanel.GetComponent<Image>().color=new Color(0,0,0,0);
		_achievementPanel.transform.SetSiblingIndex (0);
		_taskObj.GetComponent<AchievementInfo>()._unAchievedPageBtn.GetComponent<RectTransform>().localScale=new Vector3(1.2f,1.2f,1f);
		_taskObj.GetComponent<AchievementInfo>()._achievedPageBtn.GetComponent<RectTransform>().localScale=new Vector3(1f,1f,1f);
	}
	/// <summary>
	/// 任务界面成就已完成界面按钮
	/// </summary>
	public void TaskInterfaceAchievementBtn(){
		audio.PlayOneShot(AudioControl.self._uiAudios[5]);

		_unAchievementPanel.GetComponent<Image>().color=new Color(0,0,0,0);
		_achievementPanel.GetComponent<Image>().color=new Color(0,0,0,1);
		// Sibling index 1 places the achieved panel after the first sibling, so with two siblings
		// it draws on top. This is the opposite of TaskInterfaceUnAchievementBtn.
		_achievementPanel.transform.SetSiblingIndex (1);
		_taskObj.GetComponent<AchievementInfo>()._achievedPageBtn.GetComponent<RectTransform>().localScale=new Vector3(1.2f,1.2f,1f);
		_taskObj.GetComponent<AchievementInfo>()._unAchievedPageBtn.GetComponent<RectTransform>().localScale=new Vector3(1f,1f,1f);
	}

	/// <summary>
	/// 进行关卡界面或回到切换场景界面的方法:)
	/// </summary>
	public void MainPageFightBtnFun(){
		
		// When _guideId is 0, chapter selection is skipped. The preparation info for the current
		// _curLevelId is filled, then the loading screen opens.
		if (PlayerState.self._guideId == 0) {//此时表示进入第一个关卡
			_gunShowPageObj.SetActive (false);
			PrepareStartGamePage1ShowInfo ();
			ToLoadingInterface ();
		} else {
			ToEveryInterface (1);
			audio.PlayOneShot (AudioControl.self._uiAudios[4]);
		}
	}
	/// <summary>
	/// 关闭地狱难度、选择关卡界面关卡转换关卡按钮难度按钮 
	/// </summary>
	public void ToFightInterface(){
		// While _guideId is below 3, guide overlay 1 is shown. The coroutine is started by name,
		// so StopCoroutine("DelaySetLevelParent") can cancel it.
		if (PlayerState.self._guideId < 3) {//教学1:开启新手引导1
			_guideCanvasImages[1].SetActive(true);
			StartCoroutine("DelaySetLevelParent");
		}
		// Chapter ids are 0-based, so the label adds one. With a single chapter, the first branch
		// wins and only the right arrow shows.
		_showChapterIdText.text=(_chooseLevelChapterId+1).ToString ();
		if(_chooseLevelChapterId==0){//此时关卡只有两个按钮，一个进入下个章节按钮
			_chooseRightArrowObj.GetComponent<Image>().color=new Color(1,1,1,1);
			_chooseLeftArrowObj.GetComponent<Image>().color=new Color(1,1,1,0);
		}else if(_chooseLevelChapterId==_chooseLevelChapterObjs.Length-1){//此时关卡只有两个按钮，一个进入上个章节部分
			_chooseRightArrowObj.GetComponent<Image>().color=new Color(1,1,1,0);
			_chooseLeftArrowObj.GetComponent<Image>().color=new Color(1,1,1,1);
		}else{//中间章节
			_chooseRightArrowObj.GetComponent<Image>().color=new Color(1,1,1,1);
			_chooseLeftArrowObj.GetComponent<Image>().color=new Color(1,1,1,1);
		}


		// Starts the appear animation only for the chapter at _chooseLevelChapterId. If that id is
		// out of range, nothing starts and the arrow lock set elsewhere is never released.
		for (int i=0;i<_chooseLevelChapterObjs.Length;i++){
			if(i==_chooseLevelChapterId){
				StartCoroutine(DelayAppearChapter(0.001f,_chooseLevelChapterObjs[i]));
				break;
			}
		}
	}
    IEnumerator DelaySetLevelParent()
    {
        // The 0.45 second wait lets the level buttons settle before they are reparented under the
        // guide overlay, which draws them above it.
        yield return new WaitForSeconds(0.45f);
        _chooseLevelObjs[PlayerState.self._guideId].transform.SetParent(_guideCanvasImages[1].transform);
        // The finger index steps by 8 per guide stage: _guideId 1 gives 4 and _guideId 2 gives 12.
        // The branches below switch those same fingers on again.
        _guideFingers[(PlayerState.self._guideId - 1) * 8 + 4].SetActive(true);
        if (PlayerState.self._guideId == 1)
        {
            _guideFingers[4].SetActive(true);
            _chooseLevelObjs[1].transform.SetParent(_guideCanvasImages[1].transform);
        }
        else if (PlayerState.self._guideId == 2)
        {
            _guideFingers[12].SetActive(true);
        }
    }
	
	/// <summary>
	/// 选择关卡界面从下往上出现章节
	/// </summary>
	/// <returns>The appear chapter.</returns>
	/// <param name="time">Time.</param>
	/// <param name="go">Go.</param>
	IEnumerator DelayAppearChapter(float time,GameObject go){
		// Moves the chapter to world (1.3889, 0) over 0.3 seconds while scaling it from 0 to 1.
		// The arrow lock is released as these animations start, not when they end.
		yield return new WaitForSeconds(time);
		MoveTo(1.3889f,0,0.3f,go);
		
        go.GetComponent<TweenScale>().@from=Vector3.zero;
        go.GetComponent<TweenScale>().to=Vector3.one;
       
        go.GetComponent<TweenScale>().ResetToBeginning();
        go.GetComponent<TweenScale>().PlayForward();
		_canClickLeftOrRightBtn=true;
	}
	/// <summary>
	/// 选择关卡界面章节往上消失
	/// </summary>
	/// <returns>The up disappear chapter.</returns>
	/// <param name="go">Go.</param>
	 IEnumerator DelayUpDisappearChapter(GameObject go){
		yield return new WaitForSeconds(0.05f);
		// Sends the old chapter to world y -11 over one second, after a 0.05 second delay that
		// gives the shrink tween a head start.
		MoveTo(1.3889f,-11,1f,go);

	 }
	/// <summary>
	/// 选择关卡界面章节往下消失
	/// </summary>
	/// <returns>The down disappear chapter.</returns>
	/// <param name="go">Go.</param>
	 IEnumerator DelayDownDisappearChapter(GameObject go){
		yield return new WaitForSeconds(0.05f);
		// Same as DelayUpDisappearChapter but toward y 11.
		MoveTo(1.3889f,11,1f,go);
	}
	/// <summary>
	/// 选择关卡章节面板零点运动以便衔接下一章节
	/// </summary>
	/// <param name="go">Go.</param>
	public void ChooseChapterSmaller(GameObject go){
        // Shrinks a chapter from full size to zero. The arrow handlers call this on the outgoing
        // chapter before moving it away.
        go.GetComponent<TweenScale>().@from=Vector3.one;
        go.GetComponent<TweenScale>().to=Vector3.zero;

        go.GetComponent<TweenScale>().ResetToBeginning();
        go.GetComponent<TweenScale>().PlayForward();
	}
	/// <summary>
	/// 选择关卡界面左侧箭头按钮
	/// </summary>
	public void ChooseLevelInterfaceLeftArrowbtn(){
		audio.PlayOneShot(AudioControl.self._uiAudios[5]);

		// Advances to the next chapter, guarded by the lock and the upper bound. Example: from id
		// 3, chapter 3 shrinks and leaves toward y -11, the id becomes 4, the label reads 5, and
		// chapter 4 appears after 0.2 seconds.
		if (_canClickLeftOrRightBtn && _chooseLevelChapterId < _chooseLevelChapterObjs.Length - 1) {
            _canClickLeftOrRightBtn = false;
			ChooseChapterSmaller(_chooseLevelChapterObjs[_chooseLevelChapterId]);

			StartCoroutine(DelayUpDisappearChapter(_chooseLevelChapterObjs[_chooseLevelChapterId]));
			_chooseLevelChapterId++;
			_showChapterIdText.text=(_chooseLevelChapterId+1).ToString ();
			StartCoroutine(DelayAppearChapter(0.2f,_chooseLevelChapterObjs[_chooseLevelChapterId]));
			
			// Chapter 9 is treated as the last chapter here. This matches the Length - 1 check in
			// ToFightInterface only when there are ten chapter objects.
			if(_chooseLevelChapterId==9){
				_chooseLeftArrowObj.GetComponent<Image>().color=new Color(1,1,1,1);
				_chooseRightArrowObj.GetComponent<Image>().color=new Color(1,1,1,0);
			}else{
				_chooseLeftArrowObj.GetComponent<Image>().color=new Color(1,1,1,1);
				_chooseRightArrowObj.GetComponent<Image>().color=new Color(1,1,1,1);
			}
		}
	}
	/// <summary>
	/// 选择关卡界面右侧箭头按钮
	/// </summary>
	public void ChooseLevelInterfaceRightArrowbtn(){
		audio.PlayOneShot(AudioControl.self._uiAudios[5]);

		// Goes back one chapter, guarded by the lock and id > 0. The outgoing chapter leaves
		// toward y 11 instead of -11.
		if (_canClickLeftOrRightBtn&&_chooseLevelChapterId > 0){
            _canClickLeftOrRightBtn = false;
			ChooseChapterSmaller(_chooseLevelChapterObjs[_chooseLevelChapterId]);
			StartCoroutine(DelayDownDisappearChapter(_chooseLevelChapterObjs[_chooseLevelChapterId]));
			_chooseLevelChapterId--;
			_showChapterIdText.text=(_chooseLevelChapterId+1).ToString ();
			StartCoroutine(DelayAppearChapter(0.2f,_chooseLevelChapterObjs[_chooseLevelChapterId]));

			
			if(_chooseLevelChapterId==0){
				_chooseRightArrowObj.GetComponent<Image>().color=new Color(1,1,1,1);
				_chooseLeftArrowObj.GetComponent<Image>().color=new Color(1,1,1,0);
			}else{
				_chooseLeftArrowObj.GetComponent<Image>().color=new Color(1,1,1,1);
				_chooseRightArrowObj.GetComponent<Image>().color=new Color(1,1,1,1);
			}
		}
	}

	/// <summary>
	/// 在选择关卡界面选择地狱难度按钮
	/// </summary>
	public void SelectDifficultyFun(){
		audio.PlayOneShot(AudioControl.self._uiAudios[5]);

		// Hell mode is available only when level 16's pass flag equals 1. Each call toggles
		// between the two states.
		if (PlayerState.self._levelIsPass [15] == 1) {//如果通过地狱前三章关卡
			if (_canShowLevelDifficultyValueBtn) {//表示黑色的难度按钮
				// In hell mode (difficulty 1) the first ten buttons and the fire effects show and
				// the rest hide. The array is assumed to hold at least ten buttons.
				PlayerState.self._levelDifficultyValue=1;
				_canShowLevelDifficultyValueBtn=false;
				for(int i=0;i<10;i++){//此时我们设置可以显示不用后面十个难度按钮
					_levelDifficultyBtns[i].SetActive(true);
				}
				for(int i=10;i<_levelDifficultyBtns.Length;i++){
					_levelDifficultyBtns[i].SetActive(false);
				}
				for(int i=0;i<_fireEffectObjs.Length;i++){
					_fireEffectObjs[i].SetActive(true);
				}
				
				
			}else{
				// Back to normal difficulty 0: the first ten buttons hide, the rest show, and the
				// fire effects go off.
				PlayerState.self._levelDifficultyValue=0;
				_canShowLevelDifficultyValueBtn=true;
				for(int i=0;i<10;i++){
					_levelDifficultyBtns[i].SetActive(false);
				}
				for(int i=10;i<_levelDifficultyBtns.Length;i++){
					_levelDifficultyBtns[i].SetActive(true);
				}
				for(int i=0;i<_fireEffectObjs.Length;i++){
					_fireEffectObjs[i].SetActive(false);
				}

			}

			PlayerState.self.CurDataSave ();
		} else {
			InfomationShow.self.ShowInfomation("通关前三章可以开启地狱模式");

		}

	}

	/// <summary>
	/// 获取选择的关卡按钮关卡ID
	/// </summary>
	public void ToPrepartStartGamePage1(int levelid){

		audio.PlayOneShot (AudioControl.self._uiAudios[4]);
		// During the guide, the enter-fight button is moved under guide overlay 2 so it stays
		// clickable above it.
		if (PlayerState.self._guideId < 3) {
			_guideCanvasImages[2].SetActive(true);
			_prepareStartGamePage1.GetComponent<LevelInfo>()._enterFightBtn.transform.SetParent(_guideCanvasImages[2].transform);
			_guideFingers[5].SetActive(true);//教学2:碰到新枪时指引提示进入关卡
		}

		// The level id is stored and saved before page 9 opens, and every lookup below reads it
		// back from PlayerState.
		PlayerState.self._curLevelId=levelid;
		PlayerState.self.CurDataSave ();
		ToEveryInterface (9);
		_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunImage.sprite=_gunImages[LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId].sprite;
		_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunImage.GetComponent<RectTransform>().sizeDelta=_gunImages[LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId].GetComponent<RectTransform>().sizeDelta*0.9f;
		_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunName.text=_gunsName[LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId].text;
		_prepareStartGamePage1.GetComponent<LevelInfo>()._prepare1LevelName.text=_levelsName[PlayerState.self._curLevelId].text;

		// Challenge counts are stored two per level, indexed by level * 2 + difficulty. For
		// example, level 3 on hell difficulty (1) reads index 7.
		_prepareStartGamePage1.GetComponent<LevelInfo>()._challengeTimes.text=PlayerState.self._canChallengeNum[PlayerState.self._curLevelId*2+PlayerState.self._levelDifficultyValue].ToString();
		if(PlayerState.self._gunIsBuy[LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId]==0){
			_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuyBtn.SetActive(true);
			_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuiedBtn.SetActive(false);
			// A gold price above -1 means the gun is sold for gold. Otherwise the diamond price is
			// shown.
			if(GunDataManager.self.gundata[LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId].gunBuyGold>-1){
				_prepareStartGamePage1.GetComponent<LevelInfo>().__recommendGunGiftName.gameObject.SetActive(false);//关掉特许礼包文本
                _prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunGoldImage.SetActive(true);
				_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunDiamondImage.SetActive(false);
				_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuyPrice.gameObject.SetActive(true);
				_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuyPrice.text=GunDataManager.self.gundata[LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId].gunBuyGold.ToString();
			}else{
				_prepareStartGamePage1.GetComponent<LevelInfo>().__recommendGunGiftName.gameObject.SetActive(false);
				_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunGoldImage.SetActive(false);
				_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunDiamondImage.SetActive(true);
				_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuyPrice.gameObject.SetActive(true);
				_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuyPrice.text=GunDataManager.self.gundata[LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId].gunBuyDiamond.ToString();
			}
			// Gun ids 6, 10 and 12 override the price set above: the price is hidden and a pack
			// name is shown instead.
			if(LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId==6||LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId==10||LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId==12){//表示这是礼包对应的枪组，此时枪价标签设置关闭，显示礼包
				_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunGoldImage.SetActive (false);
				_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunDiamondImage.SetActive (false);
				_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuyPrice.gameObject.SetActive (false);
				_prepareStartGamePage1.GetComponent<LevelInfo>().__recommendGunGiftName.gameObject.SetActive (true);
				if(LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId==6){
					_prepareStartGamePage1.GetComponent<LevelInfo>().__recommendGunGiftName.text="屠魔礼包";
				}else if(LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId==10){
					_prepareStartGamePage1.GetComponent<LevelInfo>().__recommendGunGiftName.text="勇士礼包";
				}else if(LevelDataManager.self.leveldata[PlayerState.self._curLevelId].recommendGunId==12){
					_prepareStartGamePage1.GetComponent<LevelInfo>().__recommendGunGiftName.text="顶级Vip礼包";
				}

			}

		}else{
			// An owned gun shows only the bought button, and none of the price fields are touched.
			_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuiedBtn.SetActive(true);
			_prepareStartGamePage1.GetComponent<LevelInfo>()._recommendGunBuyBtn.SetActive(false);
		}
		PrepareStartGamePage1ShowInfo ();
	}

	/// <summary>
	/// 射击准备场景1显示奖励信息部分
	/// </summary>
	public void  PrepareStartGamePage1ShowInfo(){
		// Rebuilds _levelRewards as pairs of (card kind, value) for each card with a value above
		// zero. Kinds 0 to 5 follow the order of the six Add calls below.
		PlayerState.self._levelRewards.Clear();
		int num1=0;
		List<int> rewardInfo = new List<int>();
		rewardInfo.Clear();
		rewardInfo.Add(LevelDataManager.self.leveldata[PlayerState.self._curLevelId].primaryExpCard);
		rewardInfo.Add(LevelDataManager.self.leveldata[PlayerState.self._curLevelId].middleExpCard);
		rewardInfo.Add(LevelDataManager.self.leveldata[PlayerState.self._curLevelId].advanceExpCard);
		rewardInfo.Add(LevelDataManager.self.leveldata[PlayerState.self._curLevelId].primaryTrainCard);
		rewardInfo.Add(LevelDataManager.self.leveldata[PlayerState.self._curLevelId].middleTrainCard);
		rewardInfo.Add(LevelDataManager.self.leveldata[PlayerState.self._curLevelId].advanceTrainCard);
		for(int j = 0; j < rewardInfo.Count; j++)
		{
			if(rewardInfo[j] > 0)
			{
				PlayerState.self._levelRewards.Add(j);
				PlayerState.self._levelRewards.Add(rewardInfo[j]);
			}
		}
		// In each value, the last digit is the slot the reward occupies and value / 10 is the
		// count. Slot num1 is filled from the first of the first three pairs whose digit matches.
		// Example: pairs (1,52), (3,30), (5,21) give slot 0 = kind 3 with count 3, slot 1 = kind 5
		// with count 2, and slot 2 = kind 1 with count 5. At least three positive rewards are
		// needed, or the six-entry read fails.
		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < 3; j++) {
				if (PlayerState.self._levelRewards [j * 2 + 1] % 10 == num1) {
						_prepareStartGamePage1.GetComponent<LevelInfo>()._rewardThingsImage [num1].gameObject.SetActive (true);
						_prepareStartGamePage1.GetComponent<LevelInfo>()._rewardThingsImage [num1].sprite = AchievementController.self._rewardImage [PlayerState.self._levelRewards [j*2]].sprite;
						_prepareStartGamePage1.GetComponent<LevelInfo>()._rewardThingsNum [num1].text = (PlayerState.self._levelRewards [j*2+1]/10).ToString ();
						num1++;
						break;
				}
			}
		}
		// Difficulty 0 shows the simple-level gold and experience. Any other value shows the
		// nightmare figures.
		if (PlayerState.self._levelDifficultyValue == 0) {
			_prepareStartGamePage1.GetComponent<LevelInfo>()._rewardGold.text=LevelDataManager.self.leveldata[PlayerState.self._curLevelId].simplelevelGold.ToString ();
			_prepareStartGamePage1.GetComponent<LevelInfo>()._rewardExp.text=LevelDataManager.self.leveldata[PlayerState.self._curLevelId].simplelevelExp.ToString();
		} else {
			_prepareStartGamePage1.GetComponent<LevelInfo>()._rewardGold.text=LevelDataManager.self.leveldata[PlayerState.self._curLevelId].nightmarelevelGold.ToString ();
			_prepareStartGamePage1.GetComponent<LevelInfo>()._rewardExp.text=LevelDataManager.self.leveldata[PlayerState.self._curLevelId].nightmarelevelExp.ToString();
		}
	}
	
}
