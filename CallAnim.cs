/*
 * Drives a chair model's animations from UI buttons: automatic and manual sequences on quanYi
 * through chair_Anim, and a staged parts view on quanYiPartsShow. Each button first asks
 * IsAnimStopped; if a clip is still playing it shows a notice that a coroutine hides three seconds
 * later. The manual modes and the parts view only set flags, and Update polls them every frame,
 * raycasting on a left click and matching the hit object's name against child index groups 1–9,
 * 10–12, 13–18 and 19–39 of quanYi. Child 0 of each model is skipped by every indexed loop, and
 * the shared field i is the loop counter for most methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class CallAnim : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start only while null, so a second CallAnim leaves it pointing at the first one.
    /// </summary>
    public static CallAnim instance;

    [SerializeField]
    Camera mainCamera;
    [SerializeField]
    GameObject quanYi;
    [SerializeField]
    GameObject quanYiPartsShow;
    /// <summary>
    /// At most one manual mode is set at a time: every Call method and CallAnimInter clears the
    /// other flags.
    /// </summary>
    bool manualChai = false;
    bool manualZhuang = false;
    bool partsShowState = false;
    [SerializeField]
    Animation chair_Anim;
    public string[] anim_Name;
    /// <summary>
    /// Holds the names of quanYi's clip states, rebuilt in Start and again on every IsAnimStopped
    /// call.
    /// </summary>
    string[] animName;
    /// <summary>
    /// Shared counter overwritten by many methods, including CycleCickName; GlYanChi gets its own
    /// copy through its parameter.
    /// </summary>
    int i = 0;
    [SerializeField]
    GameObject clickBtnTsInfor;
    /// <summary>
    /// Stage flags for the parts view: true means that stage's clip has not played yet;
    /// ManualPartsShow sets all four back to true.
    /// </summary>
    private bool isYiBianAnim = true;
    private bool isKaoBeiLianBanGun = true;
    private bool isMianXinBan = true;
    private bool isOther = true;

    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        quanYiPartsShow.SetActive(false);
        int index = 0;
        // The array is sized to the clip count, and enumerating an Animation yields one
        // AnimationState per clip.
        animName = new string[quanYi.GetComponent<Animation>().GetClipCount()];
        foreach (AnimationState state in quanYi.GetComponent<Animation>())
        {//遍历这个动画层的每一个动画状态
            animName[index++] = state.name;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (manualChai)
        {
            ManualChaiAnim();
        }
        if (manualZhuang)
        {
            ManualZhuangAnim();
        }
        if (partsShowState)
        {
            PartsShow();
        }
        // While the parts view is shown, this resets partsShowState from its clips. Clicks in the
        // parts view are ignored while one of those clips plays and resume when it stops.
        if (quanYiPartsShow.activeSelf)
        {
            UpdatePartsShowState();
        }
        // Runs every frame in every mode, so labels appear whenever AutoChai is near its end.
        ChaiAnimLate_ShowBiaoZhu();

    }

    public void AutoChaiBtn()
    {
        if (IsAnimStopped())
        {
            // CallAnimInter also resets modes, flashing and labels before the automatic clip
            // starts.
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
    public void ManualChaiBtn()
    {
        if (IsAnimStopped())
        {
            CallAnimInter("ChaiState");
            ManualChaiCall();
        }
        else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }

    }
    public void ManualZhuangBtn()
    {
        if (IsAnimStopped())
        {
            CallAnimInter("ZhuangState");
            ManualZhuangCall();
        }
        else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }
    }
    public void ManualPartsShowBtn()
    {
        if (IsAnimStopped())
        {
            ManualPartsShow();
        }
        else
        {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }
    }
    /// <summary>
    /// Common reset before any whole-chair clip: shows quanYi, hides the parts view, clears all
    /// three mode flags, stops flashing on children 1–39 and hides their labels after starting the
    /// clip.
    /// </summary>
    void CallAnimInter(string str)
    {
        quanYi.SetActive(true);
        quanYiPartsShow.SetActive(false);
        manualChai = false;
        manualZhuang = false;
        partsShowState = false;
        for (i = 1; i < 40; i++)
        {
            quanYi.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOff();
        }
        chair_Anim.Play(str);
        CloseChaiAnimLate_ShowBiaoZhu();
    }
    void ManualChaiCall()
    {//调用手动拆方法
        // Only the first group flashes; colliders are then disabled on all 39 children and
        // re-enabled on 1–9, so a raycast can only hit the first group.
        for (i = 1; i <= 9; i++)
        {
            quanYi.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        }//按钮开始亮起
        manualChai = true;
        manualZhuang = false;
        partsShowState = false;
        for (i = 1; i < 40; i++)
        {
            quanYi.transform.GetChild(i).GetComponent<MeshCollider>().enabled = false;
        }
        for (i = 1; i <= 9; i++)
        {
            quanYi.transform.GetChild(i).GetComponent<MeshCollider>().enabled = true;
        }
    }
    void ManualChaiAnim()
    {//手动拆动画
        Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Both the raycast and the button check run every frame; a hit only counts on the frame
        // the left button goes down.
        if (Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0))
        {
            // Each group maps to a clip and to the next group. Example: clicking child 5 plays
            // YiBian1, disables 1–9 and, after the delays in GlYanChi, lights and enables 10–12.
            if (CycleCickName(hit.collider.gameObject, 1, 9))
            {
                ManualChaiAndZhuangAnimPlay("YiBian1", 1, 9, 10, 12, false);
            }
            else if (CycleCickName(hit.collider.gameObject, 10, 12))
            {
                ManualChaiAndZhuangAnimPlay("KaoBeiLianBanGun2", 10, 12, 13, 18, false);
            }
            else if (CycleCickName(hit.collider.gameObject, 13, 18))
            {
                ManualChaiAndZhuangAnimPlay("MianXinBan3", 13, 18, 19, 39, false);
            }
            else if (CycleCickName(hit.collider.gameObject, 19, 39))
            {
                // The last group passes isEnd, which disables it and ends the manual mode without
                // lighting anything further.
                ManualChaiAndZhuangAnimPlay("Other4", 19, 39, 19, 39, true);
            }
        }
    }
    void ManualZhuangCall()
    {//调用手动装方法
        // Assembly runs the groups in reverse, so it starts from 19–39.
        for (i = 19; i <= 39; i++)
        {
            quanYi.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        }//按钮开始亮起
        manualZhuang = true;
        manualChai = false;
        partsShowState = false;
        for (i = 1; i < 40; i++)
        {
            quanYi.transform.GetChild(i).GetComponent<MeshCollider>().enabled = false;
        }
        for (i = 19; i < 40; i++)
        {
            quanYi.transform.GetChild(i).GetComponent<MeshCollider>().enabled = true;
        }
    }
    void ManualZhuangAnim()
    {//手动装动画
        Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0))
        {
            Debug.Log(hit.collider.gameObject.name);
            if (CycleCickName(hit.collider.gameObject, 19, 39))
            {
                // Example: clicking any child 19–39 plays ZhuangOther1, disables 19–39 and later
                // lights 13–18.
                ManualChaiAndZhuangAnimPlay("ZhuangOther1", 19, 39, 13, 18, false);
            }
            else if (CycleCickName(hit.collider.gameObject, 13, 18))
            {
                ManualChaiAndZhuangAnimPlay("ZhuangMianXinBan2", 13, 18, 10, 12, false);
            }
            else if (CycleCickName(hit.collider.gameObject, 10, 12))
            {
                ManualChaiAndZhuangAnimPlay("ZhuangKaoBeiLianBanGun3", 10, 12, 1, 9, false);
            }
            else if (CycleCickName(hit.collider.gameObject, 1, 9))
            {
                ManualChaiAndZhuangAnimPlay("ZhuangYiBian4", 1, 9, 1, 9, true);
            }
        }
    }
    /// <summary>
    /// openBox..closeBox is the clicked group to lock, and gLStart..glEnd is the next group to
    /// light; both ranges are inclusive.
    /// </summary>
    void ManualChaiAndZhuangAnimPlay(string animName, int openBox, int closeBox, int gLStart, int glEnd, bool isEnd)
    {
        for (i = 1; i < 40; i++)
        {
            quanYi.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOff();
        }
        chair_Anim.Play(animName);
        if (isEnd == false)
        {
            for (i = openBox; i <= closeBox; i++)
            {
                quanYi.transform.GetChild(i).transform.GetComponent<MeshCollider>().enabled = false;
            }
            for (i = gLStart; i <= glEnd; i++)
            {
                // One coroutine per child; the current value of i is passed in, so later loops
                // changing the field do not affect it.
                StartCoroutine(GlYanChi(i));
            }
        }
        if (isEnd)
        {
            for (i = openBox; i <= closeBox; i++)
            {
                quanYi.transform.GetChild(i).transform.GetComponent<MeshCollider>().enabled = false;
                // These flags are cleared on every pass of the loop; the result is the same as
                // clearing them once.
                manualChai = false;
                manualZhuang = false;
            }
        }

    }
    /// <summary>
    /// The next part flashes 1.8 s after the click and becomes clickable 0.5 s after that, 2.3 s in
    /// total.
    /// </summary>
    IEnumerator GlYanChi(int i)
    {
        yield return new WaitForSeconds(1.8f);
        quanYi.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        yield return new WaitForSeconds(0.5f);
        quanYi.transform.GetChild(i).GetComponent<MeshCollider>().enabled = true;
    }
    /// <summary>
    /// Switches to the parts view: hides quanYi, plays ChaiState on the copy, dims all parts to
    /// alpha 0.15, makes child 5 opaque, hides every label and resets the stage flags.
    /// </summary>
    public void ManualPartsShow()
    {
        if (IsAnimStopped())
        {
            partsShowState = true;
            manualZhuang = false;
            manualChai = false;
            quanYi.SetActive(false);
            quanYiPartsShow.SetActive(true);
            quanYiPartsShow.GetComponent<Animation>().Play("ChaiState");
            for (i = 1; i < 40; i++)
            {
                quanYiPartsShow.transform.GetChild(i).GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
            }
            // Runs once, for child 5 only.
            for (i = 5; i <= 5; i++)
            {
                quanYiPartsShow.transform.GetChild(i).GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 1);
            }
            for (i = 1; i < 40; i++)
            {
                quanYiPartsShow.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            isYiBianAnim = true;
            isKaoBeiLianBanGun = true;
            isMianXinBan = true;
            isOther = true;
        }
    }
    /// <summary>
    /// Clicking a group shows that part and plays only the stages not yet played. A combined clip
    /// covers the earlier unplayed stages. Example: on a fresh view, clicking 13–18 plays ChaiState
    /// then Show3_01 and clears the first three flags. A later click on 19–39 then reaches the
    /// final branch and plays only Other4. Clicking a group whose stage has played only recolors.
    /// </summary>
    void PartsShow()
    {
        Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0))
        {
            Debug.Log(hit.collider.gameObject.name);
            // The names come from quanYi's children, so parts here are matched only when they
            // share those names.
            if (CycleCickName(hit.collider.gameObject, 1, 9))
            {
                ShowChosenPart(hit.collider.gameObject);
                if (isYiBianAnim)
                {
                    quanYiPartsShow.GetComponent<Animation>().Play("YiBian1");
                    isYiBianAnim = false;
                }
            }
            else if (CycleCickName(hit.collider.gameObject, 10, 12))
            {
                // Neither stage played yet, so one clip runs both.
                if (isKaoBeiLianBanGun && isYiBianAnim)
                {
                    quanYiPartsShow.GetComponent<Animation>().Play("ChaiState");
                    quanYiPartsShow.GetComponent<Animation>().Play("Show2");
                    isKaoBeiLianBanGun = false;
                    isYiBianAnim = false;
                }
                else if (isKaoBeiLianBanGun && !isYiBianAnim)
                {
                    quanYiPartsShow.GetComponent<Animation>().Play("KaoBeiLianBanGun2");
                    isKaoBeiLianBanGun = false;
                }
                ShowChosenPart(hit.collider.gameObject);
            }
            if (CycleCickName(hit.collider.gameObject, 13, 18))
            {
                if (isKaoBeiLianBanGun && isYiBianAnim && isMianXinBan)
                {
                    quanYiPartsShow.GetComponent<Animation>().Play("ChaiState");
                    quanYiPartsShow.GetComponent<Animation>().Play("Show3_01");
                    isKaoBeiLianBanGun = false;
                    isYiBianAnim = false;
                    isMianXinBan = false;
                }
                else if (isKaoBeiLianBanGun && !isYiBianAnim && isMianXinBan)
                {
                    quanYiPartsShow.GetComponent<Animation>().Play("Show3_02");
                    isKaoBeiLianBanGun = false;
                    isMianXinBan = false;
                }
                else if (!isKaoBeiLianBanGun && !isYiBianAnim && isMianXinBan)
                {
                    quanYiPartsShow.GetComponent<Animation>().Play("MianXinBan3");
                    isMianXinBan = false;
                }
                ShowChosenPart(hit.collider.gameObject);
            }
            if (CycleCickName(hit.collider.gameObject, 19, 39))
            {
                // Each branch covers one combination of earlier stages already played, from none
                // to all three.
                if (isOther && isMianXinBan && isKaoBeiLianBanGun && isYiBianAnim)
                {
                    quanYiPartsShow.GetComponent<Animation>().Play("ChaiState");
                    quanYiPartsShow.GetComponent<Animation>().Play("AutoChai");
                    isKaoBeiLianBanGun = false;
                    isYiBianAnim = false;
                    isMianXinBan = false;
                    isOther = false;
                }
                else if (isOther && isMianXinBan && isKaoBeiLianBanGun && !isYiBianAnim)
                {
                    quanYiPartsShow.GetComponent<Animation>().Play("Show4_01");
                    isKaoBeiLianBanGun = false;
                    isMianXinBan = false;
                    isOther = false;
                }
                else if (isOther && isMianXinBan && !isKaoBeiLianBanGun && !isYiBianAnim)
                {
                    quanYiPartsShow.GetComponent<Animation>().Play("Show4_02");
                    isMianXinBan = false;
                    isOther = false;
                }
                else if (isOther && !isMianXinBan && !isKaoBeiLianBanGun && !isYiBianAnim)
                {
                    quanYiPartsShow.GetComponent<Animation>().Play("Other4");
                    isOther = false;
                }
                ShowChosenPart(hit.collider.gameObject);
            }
        }
    }
    /// <summary>
    /// Lists every clip PartsShow can start; any other clip playing on quanYiPartsShow does not
    /// block clicks.
    /// </summary>
    void UpdatePartsShowState()
    {
        if (quanYiPartsShow.GetComponent<Animation>().IsPlaying("YiBian1")
            || quanYiPartsShow.GetComponent<Animation>().IsPlaying("Show2")
            || quanYiPartsShow.GetComponent<Animation>().IsPlaying("KaoBeiLianBanGun2")
            || quanYiPartsShow.GetComponent<Animation>().IsPlaying("Show3_01")
            || quanYiPartsShow.GetComponent<Animation>().IsPlaying("Show3_02")
            || quanYiPartsShow.GetComponent<Animation>().IsPlaying("MianXinBan3")
            || quanYiPartsShow.GetComponent<Animation>().IsPlaying("AutoChai")
            || quanYiPartsShow.GetComponent<Animation>().IsPlaying("Show4_01")
            || quanYiPartsShow.GetComponent<Animation>().IsPlaying("Show4_02")
            || quanYiPartsShow.GetComponent<Animation>().IsPlaying("Other4"))
        {
            partsShowState = false;
        }
        else
        {
            partsShowState = true;
        }
    }
    /// <summary>
    /// Dims every part and hides every label, then makes only obj opaque. Its first child is shown
    /// as a label only when obj's root object is named "02QuanYi".
    /// </summary>
    void ShowChosenPart(GameObject obj)
    {
        for (i = 1; i < 40; i++)
        {
            quanYiPartsShow.transform.GetChild(i).GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
        }
        obj.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 1);
        for (i = 1; i < 40; i++)
        {
            quanYiPartsShow.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        if (obj.transform.root.name == "02QuanYi")
        {
            obj.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Matches by name against quanYi children startIndex..endIndex inclusive and returns false
    /// when none match; it also leaves the shared i at the index where it stopped.
    /// </summary>
    bool CycleCickName(GameObject hit, int startIndex, int endIndex)
    {//循环判断点击物体名称
        for (i = startIndex; i <= endIndex; i++)
        {
            if (hit.gameObject.name == quanYi.transform.GetChild(i).gameObject.name)
            {//点击的按钮和数组中的按钮循环对比
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns false while any clip on quanYi's Animation is playing, and true when none is,
    /// including when it has no clips. The names are collected again on each call.
    /// </summary>
    bool IsAnimStopped()
    {
        int index = 0;
        animName = new string[quanYi.GetComponent<Animation>().GetClipCount()];
        foreach (AnimationState state in quanYi.GetComponent<Animation>())
        {//遍历这个动画层的每一个动画状态
            animName[index++] = state.name;
            Debug.Log(animName[index - 1]);
        }
        // This local i hides the shared field, so the loop leaves it alone.
        for (int i = 0; i < quanYi.GetComponent<Animation>().GetClipCount(); i++)
        {
            if (quanYi.GetComponent<Animation>().IsPlaying(animName[i]))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Started by name on each refused click; each started coroutine later hides the notice three
    /// seconds after its own click.
    /// </summary>
    IEnumerator ClickBtnTsInforClose()
    {
        yield return new WaitForSeconds(3);
        clickBtnTsInfor.SetActive(false);
    }
    void ChaiAnimLate_ShowBiaoZhu()
    {
        // The indexer returns AutoChai's state; at 98% of its length or more, the label (child 0)
        // of every quanYi child after the first is shown.
        if (chair_Anim["AutoChai"].normalizedTime >= 0.98f)
        {
            for (int i = 1; i < quanYi.transform.childCount; i++)
            {
                quanYi.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Hides the same labels; CallAnimInter calls it so a new clip starts without them.
    /// </summary>
    void CloseChaiAnimLate_ShowBiaoZhu()
    {
        for (int i = 1; i < quanYi.transform.childCount; i++)
        {
            quanYi.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
