/*
 * Drives a furniture model viewer with three modes: automatic take-apart or assembly clips,
 * step-by-step manual take-apart or assembly where the user clicks highlighted parts, and a parts
 * view on a second model that fades every part but the clicked one. Each button first calls
 * IsAnimStopped and, while a clip on the main model still plays, shows a hint for three seconds
 * instead. A mode button sets one of three flags, and Update polls those flags to raycast mouse
 * clicks for that mode. Manual steps use index groups in ClickObj (0–3, 4–19, 20), and coroutines
 * make the next group clickable after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CallAnim_JiaZiChuang : MonoBehaviour {

    /// <summary>
    /// Main model whose Animation component holds every clip the modes play; each direct child may
    /// carry an annotation icon as its first child.
    /// </summary>
    [SerializeField] private GameObject jiaZiChuang_Modle;
    /// <summary>
    /// Second copy used only by the parts view; each of its direct children needs a MeshRenderer
    /// because that view recolors all of them.
    /// </summary>
    [SerializeField] private GameObject jiaZiChuang_Modle_Show;
    /// <summary>
    /// Hint object shown when a button is pressed while a clip is still playing.
    /// </summary>
    [SerializeField] private  GameObject clickBtnTsInfor;

    private string[] animName;
    /// <summary>
    /// Clickable parts grouped by index: 0–3 come off first, 4–19 next and 20 last, so the array
    /// needs at least 21 entries, each with a MeshCollider and a HighlightableObject.
    /// </summary>
    [SerializeField] private  GameObject[] ClickObj;
    /// <summary>
    /// The mode buttons and CallAnimInter keep at most one of these three flags set at a time.
    /// </summary>
    private bool manualChai = false;
    private bool manualZhuang = false;
    private bool partsShowState = false;
    /// <summary>
    /// Stays true until the first part is chosen in the parts view, so the show model's take-apart
    /// clip plays once per visit.
    /// </summary>
    private bool isShowAnim = true;
    /// <summary>
    /// Names of the main model's direct children, filled in Start; the parts view accepts a click
    /// only on an object with one of these names.
    /// </summary>
    private string[] nameArray;
    void Start () {
        int i = 0;
        // animName holds every clip name on the model so IsAnimStopped can test each one; its
        // length must match GetClipCount or the fill below overruns.
        animName = new string[jiaZiChuang_Modle.GetComponent<Animation>().GetClipCount()];
        foreach (AnimationState state in jiaZiChuang_Modle.GetComponent<Animation>())
        {
            animName[i++] = state.name;
        }

        //关闭预设标注图标
        for (int j = 0; j < jiaZiChuang_Modle.transform.childCount; j++)
        {

            if (jiaZiChuang_Modle.transform.GetChild(j).transform.childCount != 0)
                jiaZiChuang_Modle.transform.GetChild(j).transform.GetChild(0).gameObject.SetActive(false);

        }

        for (int j = 0; j < jiaZiChuang_Modle_Show.transform.childCount; j++)
        {

            if (jiaZiChuang_Modle_Show.transform.GetChild(j).transform.childCount != 0)
                jiaZiChuang_Modle_Show.transform.GetChild(j).transform.GetChild(0).gameObject.SetActive(false);

        }


        // Names come from the main model, while the parts view hits objects on the show model, so
        // a show part is clickable only if it shares a name with a main-model child.
        nameArray = new string[jiaZiChuang_Modle.transform.childCount];
        for (int j = 0; j < jiaZiChuang_Modle.transform.childCount; j++)
        {
            nameArray[j] = jiaZiChuang_Modle.transform.GetChild(j).gameObject.name;

        }
    }
	
	// Update is called once per frame
	void Update () {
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

        // Runs every frame in all modes, so the annotations appear once AutoChai nearly finishes,
        // whichever button started it.
        ChaiAnimLate_ShowBiaoZhu();
    }

    //动画调用总接口
    public  void CallAnimInter(string str)
    {
        // Every clip request goes through here. It switches to the main model, stops its clips,
        // clears all modes and turns off every clickable part before playing, so each caller only
        // re-enables what its own mode needs.
        jiaZiChuang_Modle.SetActive(true);
        jiaZiChuang_Modle_Show.SetActive(false);
        for (int i = 0; i < jiaZiChuang_Modle.GetComponent<Animation>().GetClipCount(); i++)
        { 
            // Stop also rewinds the clips, which puts AutoChai's normalizedTime back so the
            // annotation check in Update stays off until that clip runs again.
            jiaZiChuang_Modle.GetComponent<Animation>().Stop();
        }
        manualChai = false;
        manualZhuang = false;
        partsShowState = false;
        for (int i = 0; i < ClickObj.Length; i++)
        {
            ClickObj[i].GetComponent<MeshCollider>().enabled = false;
            ClickObj[i].GetComponent<HighlightableObject>().FlashingOff();
        }
        jiaZiChuang_Modle.GetComponent<Animation>().Play(str);

        // Hides annotations left visible by an earlier AutoChai run.
        CloseChaiAnimLate_ShowBiaoZhu();
    }

    #region  自动拆装

    //自动拆装按钮
    public void AutoChaiBtn()
    {
        // IsAnimStopped returns true when nothing is playing; otherwise the busy hint is shown
        // instead.
        if (IsAnimStopped())
        {
            // ChaiState is requested first, then AutoChai; since both go through CallAnimInter,
            // the second call stops the first clip before AutoChai plays.
            CallAnimInter("ChaiState");
            CallAnimInter("AutoChai");
        }
        else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }

    }

    //自动装按钮
    public  void AutoZhuangBtn()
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

    #endregion
    #region 手动拆装
    public void ManualChaiBtn()
    {
        if (IsAnimStopped())
        {
            CallAnimInter("ChaiState");
            // Update begins handling take-apart clicks from the next frame on.
            manualChai = true;
            manualZhuang = false;
            partsShowState = false;
            if (manualChai)
            {
                for (int i = 0; i < ClickObj.Length; i++)
                {
                    ClickObj[i].GetComponent<MeshCollider>().enabled = false;
                    ClickObj[i].GetComponent<HighlightableObject>().FlashingOff();
                }
                // Only the first group (0–3) starts out clickable and flashing cyan.
                for (int i = 0; i < 4; i++)
                {
                    ClickObj[i].GetComponent<MeshCollider>().enabled = true;
                    ClickObj[i].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
                }
            }
        }
       else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }
    }

    /// <summary>
    /// Clicks walk the take-apart chain: a hit in 0–3 plays Chai_1 and schedules 4–19, a hit in
    /// 4–19 plays Chai_2 and schedules 20, and a hit on 20 plays Chai_3 and ends manual mode. Parts
    /// whose colliders are off cannot be hit by Physics.Raycast, so only the current group can
    /// advance the chain.
    /// </summary>
    private void ManualChaiCall()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // The ray must hit a collider before the button is checked, so a click on empty space does
        // nothing.
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                Debug.Log(hit.collider.gameObject.name);
                if (CycleCickName(hit.collider.gameObject,0,3))
                {
                    ManualChaiAndZhuangAnimPlay("Chai_1", 0, 3, 4, 19, false, 0);
                }
                else if (CycleCickName(hit.collider.gameObject, 4, 19))
                {
                    ManualChaiAndZhuangAnimPlay("Chai_2", 4, 19, 20, 20, false, 1);
                }
                else if (CycleCickName(hit.collider.gameObject, 20, 20))
                {
                    ManualChaiAndZhuangAnimPlay("Chai_3", 20, 20,20,20, true, 1);
                }

            }
        }
    }
    #endregion
    #region 手动装
    public void ManualZhuangBtn()
    {
        if (IsAnimStopped())
        {
            CallAnimInter("ZhuangState");
            jiaZiChuang_Modle.SetActive(true);
            manualChai = false;
            manualZhuang = true;
            partsShowState = false;
            if (manualZhuang)
            {
                // CallAnimInter has already turned off every part, so only indices from 20 to the
                // end are enabled here; assembly starts from the last part taken off.
                for (int i = 20; i < ClickObj.Length; i++)
                {
                    ClickObj[i].GetComponent<MeshCollider>().enabled = false;
                    ClickObj[i].GetComponent<HighlightableObject>().FlashingOff();
                }
                for (int i = 20; i < ClickObj.Length; i++)
                {
                    ClickObj[i].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
                    ClickObj[i].GetComponent<MeshCollider>().enabled = true;
                }
            }
       }
        else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }


    }

    /// <summary>
    /// Reverse chain: 20 plays Zhuang_1 and enables 4–19 after 8.5 s, 4–19 plays Zhuang_2 and
    /// enables 0–3 after 3.5 s, and 0–3 plays Zhuang_3 and ends manual mode.
    /// </summary>
    private void ManualZhuangCall()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (CycleCickName(hit.collider.gameObject, 20, 20))
                {
                    ManualChaiAndZhuangAnimPlay("Zhuang_1", 20, 20,4, 19, false, 3);
                }
                else if (CycleCickName(hit.collider.gameObject, 4, 19))
                {
                    ManualChaiAndZhuangAnimPlay("Zhuang_2", 4, 19,0, 3, false, 4);
                }
                else if (CycleCickName(hit.collider.gameObject, 0, 3))
                {
                    ManualChaiAndZhuangAnimPlay("Zhuang_3", 0, 3,0, 3, true, 1);
                }
            }

        }
    }


    #endregion

    #region 零部件展示
    public void ManualPartsShowBtn()
    {
        if (IsAnimStopped())
        {
            partsShowState = true;
            manualZhuang = false;
            manualChai = false;
            // The parts view swaps which model is visible; IsAnimStopped looks only at the main
            // model, so the show model's clips never block a button.
            jiaZiChuang_Modle.SetActive(false);
            jiaZiChuang_Modle_Show.SetActive(true);
            jiaZiChuang_Modle_Show.GetComponent<Animation>().Play("ChaiState");

            for (int i = 0; i < jiaZiChuang_Modle_Show.transform.childCount; i++)
            {

              
                    // Sets every material of every part to grey 148/255 (about 0.58) with alpha
                    // 0.15, so the parts appear faded.
                    for (int j = 0; j < jiaZiChuang_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials.Length; j++)
                    {
                        jiaZiChuang_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials[j].color = new Color(148f / 255f, 148f / 255f, 148f / 255f, 0.15f);
                    }





            }
            // This loop covers index 3 only: that child's main material is made opaque, so one
            // part stands out before any click.
            for (int i = 3; i <= 3; i++)
            {
                jiaZiChuang_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().material.color = new Color(148f / 255f, 148f / 255f, 148f / 255f, 1f);
            }


            for (int i = 0; i < jiaZiChuang_Modle_Show.transform.childCount; i++)
            {

                if (jiaZiChuang_Modle_Show.transform.GetChild(i).gameObject.transform.childCount != 0)
                    jiaZiChuang_Modle_Show.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            isShowAnim = true;

        }
        else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }
    }

    /// <summary>
    /// Accepts a click on any object whose name is in nameArray; the range 0 to Length-1 covers the
    /// whole array, and for an empty array it is empty, so nothing is chosen.
    /// </summary>
    private  void PartShow()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (ShowCycleCickName(hit.collider.gameObject, 0, nameArray.Length - 1))
                {
                    ShowChosenPart(hit.collider.gameObject);
                    if(isShowAnim)
                    {
                        // The take-apart clip on the show model plays only on the first chosen
                        // part of each visit; opening the parts view sets isShowAnim back.
                        jiaZiChuang_Modle_Show.GetComponent<Animation>().Play("AutoChai");
                        isShowAnim = false;
                    }

                }

            }
        }
    }
    #endregion;

    /// <summary>
    /// Plays one manual step. openBox..closeBox is the group just clicked and is made unclickable;
    /// GlStart..GlEnd is the next group, which the coroutine chosen by index enables later.
    /// Example: Chai_1 passes 0, 3, 4, 19, index 0, so parts 0–3 lose their colliders and each of
    /// 4–19 flashes after 4 s and becomes clickable 0.5 s later. With isEnd set, the group is
    /// disabled and both manual flags are cleared, so Update stops raycasting. An index outside 0–4
    /// schedules nothing.
    /// </summary>
    private  void  ManualChaiAndZhuangAnimPlay( string animName,int openBox,int closeBox,int GlStart,int GlEnd, bool isEnd,int index)
    {
        for (int i = 0; i < ClickObj.Length; i++)
        {
            // Flashing stops on every part first, so the clicked group does not keep flashing
            // while its clip plays.
            ClickObj[i].GetComponent<HighlightableObject>().FlashingOff();
        }
        jiaZiChuang_Modle.GetComponent<Animation>().Play(animName);

        if (!isEnd)
        {
            for (int i = openBox; i <= closeBox; i++)
            {
                ClickObj[i].GetComponent<MeshCollider>().enabled = false;

            }

            for (int i = GlStart; i <= GlEnd; i++)
            {
                if (index == 0)
                    StartCoroutine(GlYanChi_0(i));
                else if (index == 1)
                    StartCoroutine(GlYanChi_1(i));
                else if (index == 2)
                    StartCoroutine(GlYanChi_2(i));
                else if (index == 3)
                    StartCoroutine(GlYanChi_3(i));
                else if (index == 4)
                    StartCoroutine(GlYanChi_4(i));
            }
        }
        else if (isEnd==true)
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
    /// Each delay coroutine waits for its step's clip, makes part i flash, and half a second later
    /// enables its collider, so the part flashes before it can be clicked. This one waits 4 s and
    /// follows Chai_1.
    /// </summary>
    private   IEnumerator GlYanChi_0( int i) 
    {
        yield return new WaitForSeconds(4);
        ClickObj[i].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        yield return new WaitForSeconds(0.5f);
        ClickObj[i].GetComponent<MeshCollider>().enabled = true;
    }
    /// <summary>
    /// Waits 4 s; follows Chai_2 for part 20.
    /// </summary>
    private  IEnumerator GlYanChi_1(int i)
    {
        yield return new WaitForSeconds(4);
        ClickObj[i].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        yield return new WaitForSeconds(0.5f);
        ClickObj[i].GetComponent<MeshCollider>().enabled = true;
    }
    /// <summary>
    /// Waits 22 s before part i flashes.
    /// </summary>
    private IEnumerator GlYanChi_2(int i)
    {
        yield return new WaitForSeconds(22f);
        ClickObj[i].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        yield return new WaitForSeconds(0.5f);
        ClickObj[i].GetComponent<MeshCollider>().enabled = true;
    }
    /// <summary>
    /// Waits 8.5 s; follows Zhuang_1.
    /// </summary>
    private  IEnumerator GlYanChi_3(int i)
    {
        yield return new WaitForSeconds(8.5f);
        ClickObj[i].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        yield return new WaitForSeconds(0.5f);
        ClickObj[i].GetComponent<MeshCollider>().enabled = true;
    }
    /// <summary>
    /// Waits 3.5 s; follows Zhuang_2.
    /// </summary>
    private IEnumerator GlYanChi_4(int i)
    {
        yield return new WaitForSeconds(3.5f);
        ClickObj[i].GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        yield return new WaitForSeconds(0.5f);
        ClickObj[i].GetComponent<MeshCollider>().enabled = true;
    }

    /// <summary>
    /// Tests each clip name gathered in Start against the main model only and returns true when
    /// none of them is playing.
    /// </summary>
    private  bool IsAnimStopped()
    {

        for (int i = 0; i < jiaZiChuang_Modle.GetComponent<Animation>().GetClipCount(); i++)
        {
            if ((jiaZiChuang_Modle.GetComponent<Animation>().IsPlaying(animName[i])))
            { 
                 return false;
            }
                
        }
        return true;
    }

    /// <summary>
    /// Matches by name over an inclusive index range, so any object with the same name as a
    /// ClickObj entry counts as that part; endIndex must stay below ClickObj.Length.
    /// </summary>
    private bool CycleCickName(GameObject hit, int startIndex,int endIndex)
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

    private bool ShowCycleCickName(GameObject hit, int startIndex, int endIndex)
    {
        for (int i = startIndex; i <= endIndex; i++)
        {
            if (hit.gameObject.name == nameArray[i])
            {
                return true;
            }

        }

        return false;

    }

    /// <summary>
    /// Started by name from each busy branch; hides the hint 3 s later.
    /// </summary>
    private IEnumerator ClickBtnTsInforClose()
    {
        yield return new WaitForSeconds(3);
        clickBtnTsInfor.SetActive(false);
    }

    /// <summary>
    /// A normalizedTime of 0.98 or more means AutoChai is at least 98% through, for example 9.8 s
    /// into a 10 s clip; from then on, the first child (annotation icon) of each main-model child
    /// is shown.
    /// </summary>
    private void ChaiAnimLate_ShowBiaoZhu()
    {
        if (jiaZiChuang_Modle.GetComponent<Animation>()["AutoChai"].normalizedTime >= 0.98f)
        {
            for (int i = 0; i < jiaZiChuang_Modle.transform.childCount; i++)
            {

                if (jiaZiChuang_Modle.transform.GetChild(i).transform.childCount != 0)
                    jiaZiChuang_Modle.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
            }
        }      
    }

    private void CloseChaiAnimLate_ShowBiaoZhu()
    {
        for (int i = 0; i < jiaZiChuang_Modle.transform.childCount; i++)
        {

            if (jiaZiChuang_Modle.transform.GetChild(i).transform.childCount != 0)
                jiaZiChuang_Modle.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fades every show-model part, makes all of obj's materials opaque, hides all icons, then
    /// shows obj's own icon only when obj sits under the root named DXJJ_JiaZiChuang001_Show.
    /// </summary>
    private  void ShowChosenPart(GameObject obj)
    {
        for (int i = 0; i < jiaZiChuang_Modle_Show.transform.childCount; i++)
        {

          

                for (int j = 0; j < jiaZiChuang_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials.Length; j++)
                {
                    jiaZiChuang_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials[j].color = new Color(148f / 255f, 148f / 255f, 148f / 255f, 0.15f);
                }
            

          
       


        }
        for (int k = 0; k < obj.GetComponent<MeshRenderer>().materials.Length; k++)
        {
            obj.GetComponent<MeshRenderer>().materials[k].color = new Color(148f / 255f, 148f / 255f, 148f / 255f, 1f);
        }


        // Icons are hidden on every click, so only the latest chosen part keeps its icon.
        for (int i = 0; i < jiaZiChuang_Modle_Show.transform.childCount; i++)
        {

            if (jiaZiChuang_Modle_Show.transform.GetChild(i).gameObject.transform.childCount != 0)
                jiaZiChuang_Modle_Show.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        //点击时显示选中零部件标注图标
        if (obj.transform.root.name == "DXJJ_JiaZiChuang001_Show")
        {
            if (obj.transform.childCount != 0)
                obj.transform.GetChild(0).gameObject.SetActive(true);
        }
 

    }

}
