/*
 * Drives a model's assembly demo from UI buttons: each public button method first checks that no
 * clip on the main model is playing, and otherwise shows a hint object for three seconds.
 * Automatic modes play a whole clip. Manual modes set a flag that Update polls: it raycasts every
 * frame and, on a left click on an enabled ClickObj entry, plays that step's clip and re-enables
 * the next group of colliders after a delay. The parts-show mode swaps to a second model and
 * highlights whichever child is clicked by fading the others. Start must run before any button,
 * because the clip-name and child-name arrays it fills are read by those checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CallAnim_YuanJiaoZhuo : MonoBehaviour {
    [SerializeField]
    private GameObject yuanJIaoZhuo_Modle;
    [SerializeField]
    private GameObject yuanJIaoZhuo_Modle_Show;
    [SerializeField]
    private GameObject[] ClickObj;
    /// <summary>
    /// Child names of the show model by child index, filled in Start and searched by
    /// CycleCickNameShow.
    /// </summary>
    private string[] showObjName;


    private string[] animName;
    /// <summary>
    /// Update polls these three mode flags; the buttons set at most one of them true, and
    /// CallAnimInter clears all three. isPlayAnimShow marks that the show model's AutoChai clip has
    /// not yet played since entering parts-show mode.
    /// </summary>
    private bool manualChai, manualZhuang,
                 partsShowState, isPlayAnimShow;

    /// <summary>
    /// Hint object that any button turns on while a clip is still playing; ClickBtnTsInforClose
    /// hides it three seconds later.
    /// </summary>
    [SerializeField]
    private GameObject clickBtnTsInfor; //点击按钮提示信息、

    void Start()
    {
        //得到当前所有动画片段个数
        int index = 0;
        // Assumes the main model's Animation holds clips; animName is filled in the enumeration
        // order and is read by IsAnimStopped with the same index range.
        animName = new string[yuanJIaoZhuo_Modle.GetComponent<Animation>().GetClipCount()];
        foreach (AnimationState state in yuanJIaoZhuo_Modle.GetComponent<Animation>())
        {
            animName[index++] = state.name;
        }
        //获取物体名字
        showObjName = new string[yuanJIaoZhuo_Modle_Show.transform.childCount];
        // Names are cached once here, so children of the show model renamed or reordered at
        // runtime are not matched by clicks.
        for (int w = 0; w < yuanJIaoZhuo_Modle_Show.transform.childCount; w++)
        {
            showObjName[w] = yuanJIaoZhuo_Modle_Show.gameObject.transform.GetChild(w).gameObject.name;
        }
    }
    /// <summary>
    /// Each manual handler does its own raycast and click check, so a frame with no left click does
    /// nothing but the label check at the end, which runs every frame in every mode.
    /// </summary>
    void Update()
    {
        if (manualChai)
        {
            ManualChaiCall();
        }
        if (manualZhuang)
        {
            ManualZhuangCall();
        }
        if (partsShowState)
        {
            PartShow();
        }
        ChaiAnimLate_ShowBiaoZhu();//拆/装动画播放上一步隐藏标注/显示标注
    }

    //调用动画方法
    public void CallAnimInter(string str)
    {
        // Switches back to the main model, stopping its clips and clearing the mode flags before
        // the named clip plays; a caller that sets a mode flag must do so after this call, or the
        // flag is cleared.
        yuanJIaoZhuo_Modle.SetActive(true);
        yuanJIaoZhuo_Modle_Show.SetActive(false);
        //动画全部停止
        for (int i = 0; i < yuanJIaoZhuo_Modle.GetComponent<Animation>().GetClipCount(); i++)
        {
            yuanJIaoZhuo_Modle.GetComponent<Animation>().Stop();
        }
        //状态初始化
        manualChai = false;
        manualZhuang = false;
        partsShowState = false;

        yuanJIaoZhuo_Modle.GetComponent<Animation>().Play(str);

        // Hides the labels that ChaiAnimLate_ShowBiaoZhu turns on, so they reappear only when
        // AutoChai again nears its end.
        CloseChaiAnimLate_ShowBiaoZhu();//拆/装动画播放上一步隐藏标注/显示标注
    }
    /*
    拆装操作功能：
    自动运行，手动拆分，手动装配，拆分展示。
    */
    #region 自动拆分按钮
    public void AutoChaiBtn()
    {
        //判断是否播放动画
        if (IsAnimStopped())
        {
            // Both calls run the full reset; the first starts ChaiState, then the second resets
            // again and plays AutoChai.
            CallAnimInter("ChaiState");
            CallAnimInter("AutoChai");
        }
        else
        {
            clickBtnTsInfor.SetActive(true);
            // The hint stays on for three seconds after each press, but the earliest running
            // coroutine hides it, e.g. presses at 0 s and 2 s hide it at 3 s.
            StartCoroutine("ClickBtnTsInforClose");
        }

    }
    #endregion
    #region 自动装配按钮
    public void AutoZhuangBtn()
    {
        //判断是否播放动画
        if (IsAnimStopped())
        {
            CallAnimInter("ZhuangState");
            CallAnimInter("AutoZhuang");
        }
        else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }

    }
    #endregion
    #region 手动拆分按钮
    public void ManualChaiBtn()
    {
        //判断是否播放动画
        if (IsAnimStopped())
        {
            // CallAnimInter runs first because it clears manualChai; setting the flag afterwards
            // keeps manual mode on.
            CallAnimInter("ChaiState");
            manualChai = true;
            manualZhuang = false;
            partsShowState = false;
            // Every entry's glow and collider is turned off first, and then only index 0 is turned
            // back on, so among the ClickObj parts only the first step can be hit.
            for (int i = 0; i < ClickObj.Length; i++)
            {
                ClickObj[i].GetComponent<MeshCollider>().enabled = false;
                ClickObj[i].GetComponent<HighlightableObject>().FlashingOff();
            }
            ClickObj[0].GetComponent<MeshCollider>().enabled = true;
            ClickObj[0].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);//范围内闪动发光
        }
        else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }

    }
    private void ManualChaiCall()
    {
        // A click on index 0 plays Chai_1 and unlocks 1 and 2 after 4 s; a click on 1 or 2 plays
        // Chai_2 and unlocks 3 and 4 after 8.5 s; a click on 3 or 4 plays Chai_3 and ends manual
        // mode. Parts are matched by name, not reference.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            // The raycast runs every frame, but only the frame in which the left button goes down
            // acts on the hit.
            if (Input.GetMouseButtonDown(0))
            {
                if (CycleCickName(hit.collider.gameObject, 0, 0))//拆分螺母
                {
                    ManualChaiAndZhuangAnimPlay("Chai_1", 0, 0, 1, 2, false, 0);
                }
                else if (CycleCickName(hit.collider.gameObject, 1, 2))//拆分螺栓
                {
                    ManualChaiAndZhuangAnimPlay("Chai_2", 1, 2, 3, 4, false, 1);
                }
                else if (CycleCickName(hit.collider.gameObject, 3, 4))//转动图1
                {
                    ManualChaiAndZhuangAnimPlay("Chai_3", 3, 4, 3, 4, true, 0);
                }
            }
        }
    }
    #endregion
    #region 手动装配按钮
    public void ManualZhuangBtn()
    {
        //判断是否播放动画
        if (IsAnimStopped())
        {
            CallAnimInter("ZhuangState");
            manualChai = false;
            manualZhuang = true;
            partsShowState = false;
            for (int i = 0; i < ClickObj.Length; i++)
            {
                ClickObj[i].GetComponent<MeshCollider>().enabled = false;
                ClickObj[i].GetComponent<HighlightableObject>().FlashingOff();
            }
            // Assembly begins from the last step, so every entry from index 3 up is lit and
            // clickable while 0 to 2 stay off.
            for (int i = 3; i < ClickObj.Length; i++)
            {
                ClickObj[i].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);//范围内闪动发光
                ClickObj[i].GetComponent<MeshCollider>().enabled = true;

            }

        }
        else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }

    }
    private void ManualZhuangCall()
    {
        // Reverse order: a click on 3 or 4 plays Zhuang_1 and unlocks 1 and 2 after 22.5 s; a
        // click on 1 or 2 plays Zhuang_2 and unlocks 0 after 8.5 s; a click on 0 plays Zhuang_3
        // and ends manual mode.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (CycleCickName(hit.collider.gameObject, 3, 4))//装配螺栓
                {
                    ManualChaiAndZhuangAnimPlay("Zhuang_1", 3, 4, 1, 2, false, 2);
                }
                else if (CycleCickName(hit.collider.gameObject, 1, 2))//装配螺母
                {
                    ManualChaiAndZhuangAnimPlay("Zhuang_2", 1, 2, 0, 0, false, 1);
                }
                else if (CycleCickName(hit.collider.gameObject, 0, 0))//转动图1
                {
                    ManualChaiAndZhuangAnimPlay("Zhuang_3", 0, 0, 0, 0, true, 0);
                }
            }
        }
    }
    #endregion
    #region 拆分展示按钮
    public void ManualPartsShowBtn()
    {
        //判断是否播放动画
        if (IsAnimStopped())
        {
            // This mode does not go through CallAnimInter, so it stops no clips itself;
            // IsAnimStopped has already confirmed that none is playing.
            partsShowState = true;
            manualZhuang = false;
            manualChai = false;
            yuanJIaoZhuo_Modle.SetActive(false);
            yuanJIaoZhuo_Modle_Show.SetActive(true);
            yuanJIaoZhuo_Modle_Show.GetComponent<Animation>().Play("ChaiState");
            //初始化材质透明度
            for (int i = 0; i < yuanJIaoZhuo_Modle_Show.transform.childCount; i++)
            {
                // Dims every material of every child to alpha 0.15; afterwards child 6 alone gets
                // full alpha, so the show model needs at least seven children.
                for (int j = 0; j < yuanJIaoZhuo_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials.Length; j++)
                {
                    yuanJIaoZhuo_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials[j].color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
                }
            }
            for (int i = 6; i <= 6; i++)
            {
                yuanJIaoZhuo_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 1.0f);
            }

            //引导线全部隐藏
            for (int i = 0; i < yuanJIaoZhuo_Modle_Show.transform.childCount; i++)
            {
                // The first grandchild under each part serves as its guide line; parts without
                // children are skipped.
                if (yuanJIaoZhuo_Modle_Show.transform.GetChild(i).transform.childCount != 0)//父物体有子物体
                    yuanJIaoZhuo_Modle_Show.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            // Arms the one-time AutoChai play that PartShow triggers on the first part click.
            isPlayAnimShow = true;
        }
        else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }

    }
    private void PartShow()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The range covers every cached child name, so a click on any direct child of the
                // show model, or on any object named like one, selects it.
                if (CycleCickNameShow(hit.collider.gameObject, 0, yuanJIaoZhuo_Modle_Show.transform.childCount - 1))
                {
                    if (isPlayAnimShow)
                    {
                        // Plays only on the first valid click after entering the mode;
                        // ShowChosenPart runs on that click and on every later one.
                        yuanJIaoZhuo_Modle_Show.GetComponent<Animation>().Play("AutoChai");
                        isPlayAnimShow = false;
                    }
                    ShowChosenPart(hit.collider.gameObject);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// openBox..closeBox is the inclusive range of colliders to disable after the click,
    /// GlStart..GlEnd the inclusive range to unlock later, and index picks the delay: 0 waits 3.5
    /// s, 1 waits 8 s, 2 waits 22 s, each followed by 0.5 s before the collider turns on. With
    /// isEnd set, the unlock range and index are ignored and the mode flags are cleared.
    /// </summary>
    private void ManualChaiAndZhuangAnimPlay(string animName, int openBox, int closeBox, int GlStart, int GlEnd, bool isEnd, int index)
    {
        // All flashing stops at once, so nothing glows while the step clip plays until the delayed
        // coroutines light the next group.
        for (int i = 0; i < ClickObj.Length; i++)
        {
            ClickObj[i].GetComponent<HighlightableObject>().FlashingOff();
        }
        yuanJIaoZhuo_Modle.GetComponent<Animation>().Play(animName);
        if (!isEnd)
        {
            for (int i = openBox; i <= closeBox; i++)
            {
                ClickObj[i].GetComponent<MeshCollider>().enabled = false;
            }
            for (int i = GlStart; i <= GlEnd; i++)
            {
                if (index == 0)
                {
                    StartCoroutine(GlYanChi_0(i));
                }
                else if (index == 1)
                {
                    StartCoroutine(GlYanChi_1(i));
                }
                else if (index == 2)
                {
                    StartCoroutine(GlYanChi_2(i));
                }
            }
        }
        if (isEnd)
        {
            for (int i = openBox; i <= closeBox; i++)
            {
                ClickObj[i].GetComponent<MeshCollider>().enabled = false;
                manualChai = false;
                manualZhuang = false;
            }
        }

    }

    /// <summary>
    /// Flashing starts first and the collider follows half a second later, e.g. a call at t = 0
    /// glows at 3.5 s and becomes clickable at 4 s.
    /// </summary>
    private IEnumerator GlYanChi_0(int i)
    {
        yield return new WaitForSeconds(3.5f);
        ClickObj[i].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        yield return new WaitForSeconds(0.5f);
        ClickObj[i].GetComponent<MeshCollider>().enabled = true;
    }
    /// <summary>
    /// Same pattern with an 8 s wait, so the part glows at 8 s and is clickable at 8.5 s.
    /// </summary>
    private IEnumerator GlYanChi_1(int i)
    {
        yield return new WaitForSeconds(8f);
        ClickObj[i].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        yield return new WaitForSeconds(0.5f);
        ClickObj[i].GetComponent<MeshCollider>().enabled = true;
    }
    /// <summary>
    /// Same pattern with a 22 s wait, so the part glows at 22 s and is clickable at 22.5 s.
    /// </summary>
    private IEnumerator GlYanChi_2(int i)
    {
        yield return new WaitForSeconds(22f);
        ClickObj[i].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        yield return new WaitForSeconds(0.5f);
        ClickObj[i].GetComponent<MeshCollider>().enabled = true;
    }
    /// <summary>
    /// Compares names over the inclusive range, e.g. (0, 0) checks only ClickObj[0] and (1, 2)
    /// checks two entries.
    /// </summary>
    private bool CycleCickName(GameObject hit, int startIndex, int endIndex)//循环检测点击名字
    {
        for (int i = startIndex; i <= endIndex; i++)
        {
            if (hit.gameObject.name == ClickObj[i].gameObject.name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same name test against the cached show-model names; endIndex must stay below the cached
    /// count.
    /// </summary>
    private bool CycleCickNameShow(GameObject hit, int startIndex, int endIndex)//循环检测点击名字
    {
        for (int i = startIndex; i <= endIndex; i++)
        {
            if (hit.gameObject.name == showObjName[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true only when no clip of the main model is playing; every button treats true as
    /// "free to start" and otherwise shows the hint.
    /// </summary>
    private bool IsAnimStopped()//判断是否/在播放动画
    {
        for (int i = 0; i < yuanJIaoZhuo_Modle.GetComponent<Animation>().GetClipCount(); i++)
        {
            if (yuanJIaoZhuo_Modle.GetComponent<Animation>().IsPlaying(animName[i]))
            {
                return false;
            }
        }
        return true;

    }
    /// <summary>
    /// It only hides the hint; the buttons turn the hint on before starting it.
    /// </summary>
    private IEnumerator ClickBtnTsInforClose()
    {
        yield return new WaitForSeconds(3.0f);
        clickBtnTsInfor.SetActive(false);
    }
    private void ChaiAnimLate_ShowBiaoZhu()//拆分动画播放过后将之前的隐藏后续的显示
    {
        // Polled every frame: once AutoChai's normalized time reaches 0.98, e.g. 9.8 s into a 10 s
        // clip, the first grandchild of each child from index 1 on is shown. Child 0 is skipped
        // both here and in CloseChaiAnimLate_ShowBiaoZhu.
        if (yuanJIaoZhuo_Modle.GetComponent<Animation>()["AutoChai"].normalizedTime >= 0.98f)
        {
            for (int i = 1; i < yuanJIaoZhuo_Modle.transform.childCount; i++)
            {
                if (yuanJIaoZhuo_Modle.transform.GetChild(i).childCount != 0)//父物体有子物体
                    yuanJIaoZhuo_Modle.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
            }
        }

    }
    private void CloseChaiAnimLate_ShowBiaoZhu()//开启新动画，关闭上一状态拆装动画
    {
        // Walks the same children as ChaiAnimLate_ShowBiaoZhu and hides what it shows.
        for (int i = 1; i < yuanJIaoZhuo_Modle.transform.childCount; i++)
        {
            if (yuanJIaoZhuo_Modle.transform.GetChild(i).childCount != 0)//父物体有子物体
                yuanJIaoZhuo_Modle.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Resets every show-model child to alpha 0.15 and hides all guide lines, then gives the
    /// clicked object full alpha and shows its first child, but only if its root is named
    /// 07YuanJiaoGui_Show and it has children.
    /// </summary>
    private void ShowChosenPart(GameObject obj)
    {
        for (int i = 0; i < yuanJIaoZhuo_Modle_Show.transform.childCount; i++)//全部材质变为半透明
        {
            for (int j = 0; j < yuanJIaoZhuo_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials.Length; j++)
            {
                yuanJIaoZhuo_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials[j].color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
            }
        }
        // obj is the hit collider's GameObject, so it must carry a MeshRenderer itself.
        for (int i = 0; i < obj.GetComponent<MeshRenderer>().materials.Length; i++)//点击物体材质透明度变为显示
        {
            obj.GetComponent<MeshRenderer>().materials[i].color = new Color(0.58f, 0.58f, 0.58f, 1.0f);
        }
        for (int i = 0; i < yuanJIaoZhuo_Modle_Show.transform.childCount; i++)//全部引导线都为隐藏
        {
            if (yuanJIaoZhuo_Modle_Show.transform.GetChild(i).transform.childCount != 0)//父物体有子物体
                yuanJIaoZhuo_Modle_Show.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        //当前拆分物体显示引导线（根物体名字相等且有子物体）
        if (obj.transform.root.name == "07YuanJiaoGui_Show")
        {
            if (obj.gameObject.transform.childCount != 0)
            {
                obj.transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }
}
