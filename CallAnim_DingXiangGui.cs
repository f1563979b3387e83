/*
 * Drives an assembly and disassembly demo of one model through its Animation clips, in modes
 * picked by public button handlers: automatic disassembly or assembly, click-driven manual
 * disassembly or assembly, and an exploded parts view on a second model. The handlers set the
 * manualChai, manualZhuang and partsShowState flags, and Update reads them each frame to run the
 * matching raycast click handler. Each handler first checks IsAnimStopped and, if a clip is still
 * playing, shows a hint for three seconds instead. Manual steps enable ClickObj colliders in pairs
 * and re-enable the next pair through timed coroutines. Labels are each part's first child, shown
 * or hidden by separate passes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CallAnim_DingXiangGui : MonoBehaviour
{
    /// <summary>
    /// Assembled model; its Animation holds every clip named in this class, and its children from
    /// index 1 may carry a label as their first child.
    /// </summary>
    [SerializeField] GameObject dingXiangGui_Modle;
    /// <summary>
    /// Exploded-view copy; every child needs a MeshRenderer because the parts view recolours all of
    /// them, and a child at index 34 must exist.
    /// </summary>
    [SerializeField] GameObject dingXiangGui_Modle_Show;

    [SerializeField] GameObject clickBtnTsInfor;//点击过快提示

    /// <summary>
    /// Clickable parts in pairs: 0–1 and 2–3 are the two manual steps, so at least four entries are
    /// needed, each with a MeshCollider and a HighlightableObject.
    /// </summary>
    [SerializeField] GameObject[] ClickObj;


    /// <summary>
    /// Clip names cached in Start in the order the Animation enumerates them; IsAnimStopped indexes
    /// this by clip count, so it must be filled before any button handler runs.
    /// </summary>
    string[] animName;

    /// <summary>
    /// The button handlers set at most one of these three mode flags, and Update runs the matching
    /// click handler while it is true.
    /// </summary>
    bool manualChai = false;
    bool manualZhuang = false;
    bool partsShowState = false;

    bool isPlayAnimShow = false;

    bool isPartShow = true;


    void Start()
	{
        int i = 0;

        animName = new string[dingXiangGui_Modle.GetComponent<Animation>().GetClipCount()];

        foreach(AnimationState state in dingXiangGui_Modle.GetComponent<Animation>())
        {
            animName[i++] = state.name;
        }
        // Labels start hidden so they appear only once automatic disassembly nears its end.
        CloseChaiAnimLate_ShowBiaoZhu();

    }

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

        // Runs every frame in any mode, so labels are re-shown on every frame that the AutoChai
        // state is at 98% or more of its length.
        ChaiAnimLate_ShowBiaoZhu();
    }


    //调用拆装动画方法
    public void CallAnimInter(string str)
    {
        // Switches back to the assembled model, which owns every clip cached in animName.
        dingXiangGui_Modle.SetActive(true);
        dingXiangGui_Modle_Show.SetActive(false);

        for (int i = 0; i < dingXiangGui_Modle.GetComponent<Animation>().GetClipCount(); i++)
        {
            dingXiangGui_Modle.GetComponent<Animation>().Stop();
        }

        //每次调用时都重置状态
        manualChai = false;
        // Callers that enter a manual mode must set their flag after this call, because this reset
        // would otherwise clear it.
        manualZhuang = false;
        partsShowState = false;
        //让零件点击失效
        for (int i = 0; i < ClickObj.Length; i++)
        {
            // Coroutines started by an earlier manual step are not stopped here, so one still
            // pending will flash and re-enable its part after its delay.
            ClickObj[i].GetComponent<MeshCollider>().enabled = false;
            ClickObj[i].GetComponent<HighlightableObject>().FlashingOff();
        }

        dingXiangGui_Modle.GetComponent<Animation>().Play(str);

        // Labels are hidden after the clip starts; they return only through
        // ChaiAnimLate_ShowBiaoZhu in Update.
        CloseChaiAnimLate_ShowBiaoZhu();

    }


    //点击自动拆动画按钮
    public void AutoChaiBtn()
    {
       // IsAnimStopped returns true only when no clip is playing, so this branch runs when the
       // model is idle; otherwise the hint is shown for three seconds.
       if (IsAnimStopped())
       {
            CallAnimInter("ChaiState");
            // ChaiState is requested first and AutoChai right after it in the same frame, and each
            // request goes through the full reset.
            CallAnimInter("AutoChai");
        }
       else
        {
            clickBtnTsInfor.SetActive(true);
            // The coroutine is started by name, so renaming ClickBtnTsInforClose breaks this only
            // at run time; repeated clicks start several coroutines, and the first to finish hides
            // the hint.
            StartCoroutine("ClickBtnTsInforClose");
        }
    }

    //点击自动装动画按钮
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


    //点击手动拆动画按钮
    public void ManualChaiBtn()
    {
        if (IsAnimStopped())
        {
            CallAnimInter("ChaiState");

            // Set after CallAnimInter, which clears all three flags.
            manualChai = true;
            manualZhuang = false;
            partsShowState = false;


            for (int i = 0; i < ClickObj.Length; i++)
            {
                ClickObj[i].GetComponent<MeshCollider>().enabled = false;
                ClickObj[i].GetComponent<HighlightableObject>().FlashingOff();
            }


            //只开放第一部分
            ClickObj[0].GetComponent<MeshCollider>().enabled = true;
            // Flashing between clear and cyan marks the only parts that accept the first manual
            // click.
            ClickObj[0].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
            ClickObj[1].GetComponent<MeshCollider>().enabled = true;
            ClickObj[1].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);


        }
        else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }

    }


    //手动拆动画的调用
    void ManualChaiCall()
    {
        // Casts from the mouse every frame but acts only on the frame the left button goes down,
        // and the hit is matched to ClickObj by name.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo))
        {
            if (Input.GetMouseButtonDown(0))
            {
                Debug.Log(hitInfo.collider.gameObject.name);

                if (CycleCickName(hitInfo.collider.gameObject, 0, 1))
                {
                    // Example: clicking ClickObj[1] plays Chai_1 and disables colliders 0–1;
                    // through index 1, parts 2 and 3 flash after 14.5 s and become clickable 0.5 s
                    // later.
                    ManualChaiAndZhuangAnimPlay("Chai_1", 0, 1, 2, 3, false,1);

                    
                }
                else if (CycleCickName(hitInfo.collider.gameObject, 2, 3))
                {
                    // Last step: isEnd disables colliders 2–3 and clears manualChai, so Update
                    // stops polling clicks; GlStart and GlEnd are ignored here.
                    ManualChaiAndZhuangAnimPlay("Chai_2", 2, 3, 2, 3, true,1);

                    
                }

            }
        }
    }

    //点击手动装动画按钮
    public void ManualZhuangBtn()
    {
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

            // Assembly starts from the second pair, and every entry from index 2 to the end of
            // ClickObj is enabled, not only 2–3.
            for (int i = 2; i < ClickObj.Length; i++)
            {
                ClickObj[i].GetComponent<HighlightableObject>().FlashingOn (Color.clear,Color.cyan,0.8f);
                ClickObj[i].GetComponent<MeshCollider>().enabled = true;
            }

        }
        else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }

    }


    //手动装动画的调用
    void ManualZhuangCall()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo))
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (CycleCickName(hitInfo.collider.gameObject, 2, 3))
                {
                    // Index 0 delays re-enabling parts 0–1 by 36 s, plus a further 0.5 s for the
                    // colliders.
                    ManualChaiAndZhuangAnimPlay("Zhuang_1", 2, 3, 0, 1, false,0);
                }
                else if (CycleCickName(hitInfo.collider.gameObject, 0, 1))
                {
                    ManualChaiAndZhuangAnimPlay("Zhuang_2", 0, 1, 0, 1, true,0);
                }

            }
        }
    }


    //零件展开
    public void ManualPartsShowBtn()
    {
        if (IsAnimStopped())
        {
            partsShowState = true;
            manualZhuang = false;
            manualChai = false;

            // Swaps to the exploded copy, whose own Animation plays ChaiState here and AutoChai on
            // the first part click.
            dingXiangGui_Modle.SetActive(false);
            dingXiangGui_Modle_Show.SetActive(true);

            dingXiangGui_Modle_Show.GetComponent<Animation>().Play("ChaiState");


            for (int i = 0; i < dingXiangGui_Modle_Show.transform.childCount; i++)
            {
                for (int j = 0; j < dingXiangGui_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials.Length; j++)
                {
                    // Reading materials gives per-renderer instances, so this grey at alpha 0.15
                    // changes only this model's parts and leaves shared materials as they were.
                    dingXiangGui_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials[j].color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
                }
            }
            // Only child 34 is made opaque on entry, so the model needs at least 35 children.
            for (int i = 34; i <= 34; i++)
            {
                dingXiangGui_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 1);
            }

            for (int i = 0; i < dingXiangGui_Modle_Show.transform.childCount; i++)
            {
                if (dingXiangGui_Modle_Show.transform.GetChild(i).childCount != 0)
                {
                    // Hides every part's label, which is taken to be its first child.
                    dingXiangGui_Modle_Show.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
            isPartShow = true;

        }
        else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }
    }

    //零件展开方法
    void PartShow()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo))
        {
            if (Input.GetMouseButtonDown(0))
            {

                // The end index is childCount-1 because ShowCycleCickName checks inclusively; a
                // hit on any object that shares a child's name also counts.
                if (ShowCycleCickName(hitInfo.collider.gameObject, 0, dingXiangGui_Modle_Show.transform.childCount-1))
                {
                    ShowChosenPart(hitInfo.collider.gameObject);


                    // isPartShow is set back to true each time the parts view opens, so "AutoChai"
                    // on the exploded model plays on the first click of each visit.
                    if (isPartShow)
                    {

                        dingXiangGui_Modle_Show.GetComponent<Animation>().Play("AutoChai");
                        isPartShow = false;

                    }


                }      
            }
        }

    }


    //手动对应动画按钮方法抽出
    /// <param name="animName">动画名称</param>
    ///  <param name="openBox">当前阀门起始</param>
    ///   <param name="closeBox">当前阀门结束</param>
    ///    <param name="GlStart">下一个阀门可传值开始</param>
    ///    <param name="GlEnd">下一个阀门可传值结束</param>
    ///  <param name="isEnd">是否为最后一步</param>
    /// <param name="index">标记协程</param>
    void ManualChaiAndZhuangAnimPlay(string animName,int openBox,int closeBox,int GlStart,int GlEnd,bool isEnd,int index)
    {

        for (int i = 0; i < ClickObj.Length; i++)
        {
            ClickObj[i].GetComponent<HighlightableObject>().FlashingOff();
        }

        // Plays on the assembled model; by default Animation.Play stops other clips on the same
        // layer.
        dingXiangGui_Modle.GetComponent<Animation>().Play(animName);

        if (!isEnd)
        {

            for (int i = openBox; i <= closeBox; i++)
            {
                ClickObj[i].GetComponent<MeshCollider>().enabled = false;
            }

            for (int i = GlStart; i <= GlEnd; i++)
            {
                // index picks the delay: 0 waits 36 s, 1 waits 14.5 s and 2 waits 22 s; any other
                // value starts no coroutine, so the next pair stays disabled.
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

                // Clearing both flags ends manual mode, so Update calls neither click handler
                // until a button sets one again.
                manualChai = false;
                manualZhuang = false;
            }
        }
    }


    /// <summary>
    /// Each GlYanChi coroutine flashes part i after its delay and enables its collider half a
    /// second later, so the part is visible before it can be clicked.
    /// </summary>
    IEnumerator GlYanChi_0(int i)
    {
        yield return new WaitForSeconds(36f);

        ClickObj[i].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);

        yield return new WaitForSeconds(0.5f);
        //开启可以拆装阀门
        ClickObj[i].GetComponent<MeshCollider>().enabled = true;
    }

    IEnumerator GlYanChi_1(int i)
    {
        yield return new WaitForSeconds(14.5f);

        ClickObj[i].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);

        yield return new WaitForSeconds(0.5f);
        //开启可以拆装阀门
        ClickObj[i].GetComponent<MeshCollider>().enabled = true;
    }

    IEnumerator GlYanChi_2(int i)
    {
        yield return new WaitForSeconds(22f);

        ClickObj[i].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);

        yield return new WaitForSeconds(0.5f);
        //开启可以拆装阀门
        ClickObj[i].GetComponent<MeshCollider>().enabled = true;
    }

    IEnumerator ClickBtnTsInforClose()
    {
        yield return new WaitForSeconds(3f);
        clickBtnTsInfor.SetActive(false);
    }

    //判断动画是否完成
    bool IsAnimStopped()
    {

        // Checks every cached clip name, and one playing clip is enough to block the button
        // handlers.
        for (int i = 0; i < dingXiangGui_Modle.GetComponent<Animation>().GetClipCount(); i++)
        {
            if (dingXiangGui_Modle.GetComponent<Animation>().IsPlaying(animName[i]))
            {
                return false;
            }
        }
        return true;
    }


    //循环判断点击返回的名称和数组名称是否相同
    bool CycleCickName(GameObject hit,int startIndex,int endIndex)
    {

        for (int i = startIndex; i <= endIndex; i++)
        {
            // Matches by name rather than by reference, so another object with the same name also
            // matches; endIndex is inclusive.
            if (hit.gameObject.name == ClickObj[i].gameObject.name)
            {
                return true;
            }
        }
        return false;
    }

    //循环判断点击展开状态的时候返回的名称和数组名称是否相同
    bool ShowCycleCickName(GameObject hit, int startIndex, int endIndex)
    {
        for (int i = startIndex; i <= endIndex; i++)
        {
            if (hit.gameObject.name == dingXiangGui_Modle_Show.transform.GetChild(i).gameObject.name)
            {
                return true;
            }
        }
        return false;
    }


    //拆开动画播放到部分时显示标注
    void ChaiAnimLate_ShowBiaoZhu()
    {

        // A normalizedTime of 0.98 is 98% through the clip; this runs every frame, so the
        // assembled model must have an AutoChai clip.
        if (dingXiangGui_Modle.GetComponent<Animation>()["AutoChai"].normalizedTime>=0.98f)
        {
            // Starts at child 1, so child 0's label is never shown or hidden by this pass.
            for (int i = 1; i < dingXiangGui_Modle.transform.childCount; i++)
            {
                if (dingXiangGui_Modle.transform.GetChild(i).childCount != 0)
                {
                    dingXiangGui_Modle.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
                } 
            }

        }

    }

    //展开状态显示描述
    void ShowChosenPart(GameObject obj)
    {
        
        for (int i = 0; i < dingXiangGui_Modle_Show.transform.childCount; i++)
        {

            for (int j = 0; j < dingXiangGui_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials.Length; j++)
            {
                // Dims every part first, so only the chosen part ends up opaque.
                dingXiangGui_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials[j].color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
            }

        }
        for (int i = 0; i < obj.GetComponent<MeshRenderer>().materials.Length; i++)
        {
            obj.GetComponent<MeshRenderer>().materials[i].color = new Color(0.58f, 0.58f, 0.58f, 1);
        }

        for (int i = 0; i < dingXiangGui_Modle_Show.transform.childCount; i++)
        {
            if (dingXiangGui_Modle_Show.transform.GetChild(i).childCount != 0)
            {
                dingXiangGui_Modle_Show.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(false);  
            }
        }

        // Only parts whose root is the exploded model get a label, and only if they have one.
        if (obj.transform.root.name== "DXJJ_DingXiangGui002_Show" && obj.transform.childCount != 0)
        {
            obj.transform.GetChild(0).gameObject.SetActive(true);
        }
    }


    //关闭拆装动画后关闭部件描述
    void CloseChaiAnimLate_ShowBiaoZhu()
    {
        // Uses the same range, from child 1, as ChaiAnimLate_ShowBiaoZhu, so it hides exactly the
        // labels that pass shows.
        for (int i = 1; i < dingXiangGui_Modle.transform.childCount; i++)
        {
            if (dingXiangGui_Modle.transform.GetChild(i).childCount != 0)
            {
                dingXiangGui_Modle.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
            }
        }

    }


}
