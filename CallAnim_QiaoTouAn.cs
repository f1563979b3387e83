/*
 * Drives an assembly model through Unity's legacy Animation component: public button handlers play
 * whole-model clips, start a click-driven manual Chai or Zhuang sequence, or switch to a separate
 * display copy for inspecting single parts. Each handler first calls IsAnimStopped, which walks
 * the clip names cached in Start, and shows a tip for three seconds instead if any clip is still
 * playing. Update polls the three mode flags every frame and raycasts the mouse. Children 0–7 form
 * the first group and children 8 to the last form the second. A manual sequence takes one click on
 * each group, and coroutines re-arm the next group after a fixed delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CallAnim_QiaoTouAn : MonoBehaviour
{
    [SerializeField]
    private GameObject qiaoTouAn_Modle;
    [SerializeField]
    private GameObject qiaoTouAn_Modle_Show;
    /// <summary>
    /// Set only by ManualChaiBtn; Update then routes clicks to ManualChaiCall until the second Chai
    /// clip ends the sequence or a button clears it.
    /// </summary>
    private bool manualChai;
    /// <summary>
    /// Counterpart of manualChai for the Zhuang sequence; each button clears whichever of the three
    /// mode flags it doesn't set.
    /// </summary>
    private bool manualZhuang;
    /// <summary>
    /// Gates clicks on the display copy; UpdatePartsShowState rewrites it every frame while that
    /// copy is active.
    /// </summary>
    private bool partsShowState;
    private string[] animName;
    [SerializeField]
    private GameObject clickBtnTsInfor;
    /// <summary>
    /// One-shot latches for the display copy: Chai_1 clears the first, and Chai_2 may only play
    /// after that and only once; ManualPartsShowBtn resets both.
    /// </summary>
    private bool isPartShow1 = true;
    private bool isPartShow2 = true;

    /// <summary>
    /// Caches the clip names in the order the Animation component enumerates its states.
    /// IsAnimStopped indexes this array up to GetClipCount, so the two counts must match.
    /// </summary>
    private void Start()
    {
        int i = 0;
        animName = new string[qiaoTouAn_Modle.GetComponent<Animation>().GetClipCount()];
        foreach(AnimationState anim in qiaoTouAn_Modle.GetComponent<Animation>())
        {
            animName[i++] = anim.name;
        }
    }

    private void Update()
    {
        if(manualChai)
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
        if (qiaoTouAn_Modle_Show.activeSelf)
        {
            UpdatePartsShowState();
        }
        // Runs every frame regardless of mode, so part labels reappear as soon as AutoChai nears
        // its end.
        ChaiAnimLate_ShowBiaoZhu();
    }

    //全部部件动画调用
    public void CallAnimInter(string str)
    {
        qiaoTouAn_Modle.SetActive(true);
        qiaoTouAn_Modle_Show.SetActive(false);
        // Stop() takes no clip name and halts every clip, so one pass of this loop is enough.
        for (int i = 0; i < qiaoTouAn_Modle.GetComponent<Animation>().GetClipCount(); i++)
        {
            qiaoTouAn_Modle.GetComponent<Animation>().Stop();
        }
        manualChai = false;
        manualZhuang = false;
        partsShowState = false;
        for(int i = 0; i < qiaoTouAn_Modle.transform.childCount; i++)
        {
            // Every child must carry a HighlightableObject, or this loop throws before the clip is
            // played.
            qiaoTouAn_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOff();
        }
        qiaoTouAn_Modle.GetComponent<Animation>().Play(str);
        CloseChaiAnimLate_ShowBiaoZhu();
    }

    //自动拆按钮
    public void AutoChaiBtn()
    {
        if (IsAnimStopped())
        {
            // The second call stops ChaiState again and plays AutoChai; the first call still
            // resets flags, highlights and labels.
            CallAnimInter("ChaiState");
            CallAnimInter("AutoChai");
        }
        else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }
    }
    public void AutoZhuangBtn()
    {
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

    //手动拆按钮
    public void ManualChaiBtn()
    {
        if (IsAnimStopped())
        {
            CallAnimInter("ChaiState");
            manualChai = true;
            manualZhuang = false;
            partsShowState = false;
            // Starts at 1, so child 0 keeps its collider, and the next loop enables it anyway.
            for(int i = 1; i < qiaoTouAn_Modle.transform.childCount; i++)
            {
                qiaoTouAn_Modle.transform.GetChild(i).GetComponent<MeshCollider>().enabled = false;
                qiaoTouAn_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOff();
            }
            // Arms only the first group (children 0–7) for the first manual click, so the model
            // needs at least eight children.
            for (int i = 0; i <= 7; i++)
            {
                qiaoTouAn_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
                qiaoTouAn_Modle.transform.GetChild(i).GetComponent<MeshCollider>().enabled = true;
            }
        }
        else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }
    }

    private void ManualChaiCall()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Trace: a click on child 3 plays Chai_1, turns off colliders 0–7 and schedules
                // GlYanChi_0 for children 8 onward; a later click on the second group plays Chai_2
                // and ends the mode.
                if (CycleCickName(hit.collider.gameObject, 0, 7))
                {
                    // Only the name of the hit object is matched, so any collider in the scene
                    // whose name equals a child's name counts as a hit.
                    ManualChaiAndZhuangAnimPlay("Chai_1", 0, 7, 8, qiaoTouAn_Modle.transform.childCount - 1, false, 0);
                }
                else if (CycleCickName(hit.collider.gameObject, 8, qiaoTouAn_Modle.transform.childCount - 1))
                {
                    ManualChaiAndZhuangAnimPlay("Chai_2", 8, qiaoTouAn_Modle.transform.childCount - 1, 8, qiaoTouAn_Modle.transform.childCount - 1, true, 0);
                }
            }
        }
    }

    //手动装按钮
    public void ManualZhuangBtn()
    {
        if (IsAnimStopped())
        {
            CallAnimInter("ZhuangState");
            manualChai = false;
            manualZhuang = true;
            partsShowState = false;
            for (int i = 0; i < qiaoTouAn_Modle.transform.childCount; i++)
            {
                qiaoTouAn_Modle.transform.GetChild(i).GetComponent<MeshCollider>().enabled = false;
                qiaoTouAn_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOff();
            }
            // Zhuang runs in the reverse order: the second group is clickable first, then Zhuang_1
            // re-arms the first group.
            for (int i = 8; i < qiaoTouAn_Modle.transform.childCount; i++)
            {
                qiaoTouAn_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
                qiaoTouAn_Modle.transform.GetChild(i).GetComponent<MeshCollider>().enabled = true;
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
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (CycleCickName(hit.collider.gameObject, 8, qiaoTouAn_Modle.transform.childCount - 1))
                {
                    // index 1 selects GlYanChi_1, so the first group becomes clickable after 7.5 s
                    // rather than the 4.5 s used for Chai.
                    ManualChaiAndZhuangAnimPlay("Zhuang_1", 8, qiaoTouAn_Modle.transform.childCount - 1, 0, 7, false, 1);
                }
                else if (CycleCickName(hit.collider.gameObject, 0, 7))
                {
                    ManualChaiAndZhuangAnimPlay("Zhuang_2", 0, 7, 0, 7, true, 1);
                }
            }
        }
    }

    //零件展示按钮
    public void ManualPartsShowBtn()
    {
        if (IsAnimStopped())
        {
            partsShowState = true;
            manualZhuang = false;
            manualChai = false;

            // Hides the animated model and shows the display copy; from here on clicks go to
            // PartShow and labels are hidden via ShowChosenPart.
            qiaoTouAn_Modle.SetActive(false);
            qiaoTouAn_Modle_Show.SetActive(true);
            qiaoTouAn_Modle_Show.GetComponent<Animation>().Play("ChaiState");

            for (int i = 0; i < qiaoTouAn_Modle_Show.transform.childCount; i++)
            {
                for (int j = 0; j < qiaoTouAn_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials.Length; j++)
                {
                    // Alpha 0.15 makes every part faint until one is chosen; the same grey is used
                    // at full alpha for the chosen part.
                    qiaoTouAn_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials[j].color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
                }
            }
            for (int i = 7; i <= 7; i++)
            {
                qiaoTouAn_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 1);
            }

            for(int i = 0; i < qiaoTouAn_Modle_Show.transform.childCount; i++)
            {
                // Each display child must have its own first child, which is used as its label and
                // hidden here.
                qiaoTouAn_Modle_Show.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }

            isPartShow1 = true;
            isPartShow2 = true;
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
                if (CycleCickName(hit.collider.gameObject, 0, 7))
                {
                    ShowChosenPart(hit.collider.gameObject);
                    // The first-group click plays Chai_1 only on the first such click; later
                    // clicks just change the chosen part.
                    if (isPartShow1 && isPartShow2)
                    {
                        qiaoTouAn_Modle_Show.GetComponent<Animation>().Play("Chai_1");
                        isPartShow1 = false;
                    }
                }
                else if (CycleCickName(hit.collider.gameObject, 8, qiaoTouAn_Modle_Show.transform.childCount - 1))
                {
                    ShowChosenPart(hit.collider.gameObject);
                    // Chai_2 is reached only after Chai_1 has cleared isPartShow1, so clicking the
                    // second group first highlights a part but plays nothing.
                    if (!isPartShow1 && isPartShow2)
                    {
                        qiaoTouAn_Modle_Show.GetComponent<Animation>().Play("Chai_2");
                        isPartShow2 = false;
                    }
                }
            }
        }
    }

    private void UpdatePartsShowState()
    {
        // Trace: if Chai_1 is playing, the flag turns false and the loop breaks; otherwise it
        // turns true and Chai_2 decides, so clicks are accepted only when neither clip is playing.
        for(int i = 1; i <= 2; i++)
        {
            if (qiaoTouAn_Modle_Show.GetComponent<Animation>().IsPlaying("Chai_" + i))
            {
                partsShowState = false;
                break;
            }
            else
            {
                partsShowState = true;
            }
        }
    }

    /// <summary>
    /// openBox..closeBox are children whose colliders are switched off; GlStart..GlEnd are children
    /// re-armed by coroutine; isEnd marks the last step, which schedules nothing and leaves both
    /// manual flags false; index picks the delay coroutine.
    /// </summary>
    private void ManualChaiAndZhuangAnimPlay(string animName, int openBox, int closeBox, int GlStart, int GlEnd, bool isEnd, int index)
    {
        for (int i = 0; i < qiaoTouAn_Modle.transform.childCount; i++)
        {
            // Clears every highlight first, so nothing flashes until the coroutines turn the next
            // group on.
            qiaoTouAn_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOff();
        }
        qiaoTouAn_Modle.GetComponent<Animation>().Play(animName);
        if (!isEnd)
        {
            for (int i = openBox; i <= closeBox; i++)
            {
                qiaoTouAn_Modle.transform.GetChild(i).transform.GetComponent<MeshCollider>().enabled = false;
            }
            for (int i = GlStart; i <= GlEnd; i++)
            {
                if (index == 0)
                {
                    // One coroutine is started per child, each keeping its own index.
                    StartCoroutine(GlYanChi_0(i));
                }
                else if (index == 1)
                {
                    StartCoroutine(GlYanChi_1(i));
                }

            }
        }
        if (isEnd)
        {
            for (int i = openBox; i <= closeBox; i++)
            {
                qiaoTouAn_Modle.transform.GetChild(i).transform.GetComponent<MeshCollider>().enabled = false;
                manualChai = false;
                manualZhuang = false;
            }
        }
    }

    IEnumerator GlYanChi_0(int i)
    {
        // The collider is enabled half a second after the highlight, so a part only becomes
        // clickable once it already flashes.
        yield return new WaitForSeconds(4);
        qiaoTouAn_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        yield return new WaitForSeconds(0.5f);
        qiaoTouAn_Modle.transform.GetChild(i).GetComponent<MeshCollider>().enabled = true;
    }

    IEnumerator GlYanChi_1(int i)
    {
        yield return new WaitForSeconds(7.0f);
        qiaoTouAn_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        yield return new WaitForSeconds(0.5f);
        qiaoTouAn_Modle.transform.GetChild(i).GetComponent<MeshCollider>().enabled = true;
    }

    /// <summary>
    /// Compares names with children of the animated model only, even when PartShow uses it for hits
    /// on the display copy, so both copies need matching child names.
    /// </summary>
    private bool CycleCickName(GameObject hit, int startIndex, int endIndex)
    {
        for (int i = startIndex; i <= endIndex; i++)
        {
            if (hit.gameObject.name == qiaoTouAn_Modle.transform.GetChild(i).gameObject.name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Dims every child, part 0 of the first group too, then makes the clicked part fully opaque.
    /// Only a part under the display root shows its label.
    /// </summary>
    private void ShowChosenPart(GameObject obj)
    {
        for(int i = 0; i < qiaoTouAn_Modle_Show.transform.childCount; i++)
        {
            for (int j = 0; j < qiaoTouAn_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials.Length; j++)
            { 
                qiaoTouAn_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials[j].color = new Color(0.58f, 0.58f, 0.58f, 0.15f);    
            }
        }
        for(int i = 0; i < obj.GetComponent<MeshRenderer>().materials.Length; i++)
        {
            obj.GetComponent<MeshRenderer>().materials[i].color = new Color(0.58f, 0.58f, 0.58f, 1);
        }
        for(int i = 0; i < qiaoTouAn_Modle_Show.transform.childCount; i++)
        {
            qiaoTouAn_Modle_Show.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        if (obj.transform.root.name == "DXJJ_QiaoTouAn001_Show")
        {
            obj.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    //检查动画是否在播放
    private bool IsAnimStopped()
    {
        // Relies on animName having been filled by Start in the same order and count as
        // GetClipCount.
        for (int i = 0; i < qiaoTouAn_Modle.GetComponent<Animation>().GetClipCount(); i++)
        {
            if (qiaoTouAn_Modle.GetComponent<Animation>().IsPlaying(animName[i]))
            {
                return false;
            }
        }
        return true;
    }

    //Tips信息提示弹框
    IEnumerator ClickBtnTsInforClose()
    {
        // Each rejected press starts its own timer, so the tip hides three seconds after the
        // earliest press whose timer is still running.
        yield return new WaitForSeconds(3);
        clickBtnTsInfor.SetActive(false);
    }

    private void ChaiAnimLate_ShowBiaoZhu()
    {
        // normalizedTime 0.98 means 98% of the clip has played; a 10-second AutoChai reaches it at
        // 9.8 s.
        if(qiaoTouAn_Modle.GetComponent<Animation>()["AutoChai"].normalizedTime >= 0.98f)
        {
            // Starts at 1, so child 0 never shows its label; CloseChaiAnimLate_ShowBiaoZhu hides
            // the same range.
            for(int i = 1; i < qiaoTouAn_Modle.transform.childCount; i++)
            {
                qiaoTouAn_Modle.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }

    private void CloseChaiAnimLate_ShowBiaoZhu()
    {
        for (int i = 1; i < qiaoTouAn_Modle.transform.childCount; i++)
        {
            qiaoTouAn_Modle.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
