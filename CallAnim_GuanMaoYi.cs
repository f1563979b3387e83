/*
 * Drives a take-apart and put-together demo of a model whose children 1 to 35 form four part
 * groups (1–8, 9–24, 25–28, 29–35), with child 0 never touched. Public button handlers pick a mode
 * by setting one of three flags. Update then polls the mouse each frame, and the active mode maps
 * a clicked part to its group by name, plays the matching clip and arms the next group through
 * delayed coroutines that turn glow and colliders back on. Parts-show mode swaps to a second,
 * translucent copy of the model and tracks which groups are already pulled apart in four flags.
 * Each button first checks that no clip on the real model is playing, and otherwise shows a hint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each numbered child of both models is expected to hold its label object as child 0. The real
/// model's children are also expected to carry HighlightableObject and MeshCollider.
/// </summary>
public class CallAnim_GuanMaoYi : MonoBehaviour {
    //拆装模型
    [SerializeField]
    private GameObject guanMaoYi_Modle;
    //带透明框拆装展示模型
    [SerializeField]
    private GameObject guanMaoYi_Modle_Show;
    //手动拆模式标识
    private bool manualChai;
    //手动装模式标识
    private bool manualZhuang;
    //手动模型展示模式标识
    private bool partsShowState;
    /// <summary>
    /// Pending-group flags for parts-show mode: true means group 1 (children 1–8), 2 (9–24), 3
    /// (25–28) or 4 (29–35) has not yet been separated. PartShow clears them only from group 1
    /// upward, so the pending groups always form the tail of the sequence.
    /// </summary>
    private bool isPartsShow1;
    private bool isPartsShow2;
    private bool isPartsShow3;
    private bool isPartsShow4;
    /// <summary>
    /// Clip names of the real model, filled in Start and read by IsAnimStopped.
    /// ManualChaiAndZhuangAnimPlay has a parameter with the same name that hides this field inside
    /// that method.
    /// </summary>
    private string[] animName;
    //提示text
    [SerializeField]
    private GameObject clickBtnTsInfor;
    private void Start () {

        /*获取所有动画状态名称*/
        int num = 0;
        // Clip names are collected once so IsAnimStopped can test each one; the array length
        // follows the clip count, so adding clips at runtime would leave them untested.
        animName = new string[guanMaoYi_Modle.GetComponent<Animation>().GetClipCount()];
        // Enumerating the Animation component yields its AnimationStates, and each name goes into
        // the next slot of the array.
        foreach (AnimationState animState in guanMaoYi_Modle.GetComponent<Animation>()) {
            animName[num++] = animState.name;
        }


        //保证只显示第一个带发光的模型，无透明显示前正背拆后正背零件
        for (int j = 1; j < guanMaoYi_Modle.transform.childCount; j++) {
            // Hides child 0 of every part from index 1 on, so no part label shows until
            // ChaiAnimLate_ShowBiaoZhu turns the labels on near the end of AutoChai.
            guanMaoYi_Modle.transform.GetChild(j).transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Order within a frame: the active mode's click handler runs first. Then UpdatePartsShowState
    /// recomputes the parts-show flag, which takes effect on the next frame. The AutoChai label
    /// check runs last.
    /// </summary>
    private void Update () {
        //手动拆模式
        if (manualChai) {
            ManualChaiCall();
        }

        //手动装
        if (manualZhuang) {
            ManualZhuangCall();
        }

        //部件展示
        if (partsShowState) {
            PartShow();
        }

        //确保是否在手动模式
        if (guanMaoYi_Modle_Show.activeSelf) {
            // Runs only while the show copy is active, so partsShowState is recomputed every frame
            // in that mode and is left alone otherwise.
            UpdatePartsShowState();
        }

        //正放后动画碰撞产生的失效处理
        ChaiAnimLate_ShowBiaoZhu();
    }

    #region 手动拆装动画与逻辑总调用
    /// <summary>
    /// 手动拆装判断
    /// </summary>
    /// <param name="str"></param>
    public void CallAnimInter(string str) {
        //立即显示：模型id201901181028，
        //直接关闭透明框型拆装模型，显示真实的拆装模型
        //解决存在的问题：手动拆装退出再进入手动拆装时候，模型carmer视野后切换问题
        guanMaoYi_Modle.SetActive(true);
        guanMaoYi_Modle_Show.SetActive(false);

        // Clearing all three mode flags stops every click handler. The button methods set their
        // own flag only after this call returns.
        manualChai = false;
        manualZhuang = false;
        partsShowState = false;

        //重置发光模型
        for (int i = 1; i < guanMaoYi_Modle.transform.childCount; i++) {
            // Glow is reset on children 1 through the last child, leaving child 0 as it is.
            guanMaoYi_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOff();
        }

        // Play uses the default mode, so any clip already playing in the same layer stops. Labels
        // are hidden right after, so a clip starting now never keeps labels shown by a finished
        // AutoChai.
        guanMaoYi_Modle.GetComponent<Animation>().Play(str);
        //立即关闭：模型id201901181036
        CloseChaiAnimLate_ShowBiaoZhu();
    }

    /// <summary>
    /// 自动拆按钮
    /// </summary>
    public void AutoChaiBtn() {
        // IsAnimStopped returns true when nothing is playing; a button only acts on an idle model,
        // otherwise the hint is shown for 3 seconds.
        if (IsAnimStopped()) {
            // The state clip is played first and the auto clip right after. With the default
            // PlayMode, the second call stops the first in the same layer.
            CallAnimInter("ChaiState");
            CallAnimInter("AutoChai");

        } else {
            clickBtnTsInfor.SetActive(true);
            // Each refused click starts its own 3-second timer, so the hint is hidden when the
            // earliest timer ends.
            StartCoroutine("ClickBtnTsInforClose");
        }
    }

    /// <summary>
    /// 自动装按钮
    /// </summary>
    public void AutoZhuangBtn() {
        // Same guard as AutoChaiBtn, using the assembly clips.
        if (IsAnimStopped()) {
            CallAnimInter("ZhuangState");
            CallAnimInter("AutoZhuang");
        } else {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }
    }

    /// <summary>
    /// 手动拆按钮
    /// </summary>
    public void ManualChaiBtn() {
        if (IsAnimStopped()) {
            // CallAnimInter clears every mode flag, so manualChai must be set after this call and
            // not before.
            CallAnimInter("ChaiState");

            //手动拆判断
            guanMaoYi_Modle.SetActive(true);
            guanMaoYi_Modle_Show.SetActive(false);

            manualZhuang = false;
            manualChai = true;
            partsShowState = false;

            //禁碰：1-35
            for (int i = 1; i < guanMaoYi_Modle.transform.childCount; i++) {
                // Every part loses its collider first, so only the group enabled below can be hit
                // by the mouse ray.
                guanMaoYi_Modle.transform.GetChild(i).GetComponent<MeshCollider>().enabled = false;

                //初始化
                guanMaoYi_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOff();
            }

            //指定发光与碰撞发光
            for (int j = 1; j <= 8; j++) {
                // Only group 1 (children 1–8) glows and takes clicks at the start of manual
                // disassembly.
                guanMaoYi_Modle.transform.GetChild(j).GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
                guanMaoYi_Modle.transform.GetChild(j).GetComponent<MeshCollider>().enabled = true;
            }

        } else {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }
    }

    /// <summary>
    /// 手动拆装碰撞反应与动画逻辑
    /// </summary>
    private void ManualChaiCall() {
        // The ray goes from the main camera through the cursor. Parts whose colliders are off are
        // not hit, so only the armed group can be picked.
        Ray mouseWordRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit mouseHit;
        if (Physics.Raycast(mouseWordRay, out mouseHit)) {
            if (Input.GetMouseButtonDown(0)) {
                // Each branch passes the clicked group's range (its colliders go off), the next
                // group's range (re-armed later), whether this is the last step, and a delay
                // index. Example: a click on child 5 plays Chai_1 and disables 1–8. After 4 s,
                // 9–24 start to glow, and their colliders come on 0.5 s after that.
                if (CycleCickName(mouseHit.collider.gameObject, 1, 8)) {//1-8
                    ManualChaiAndZhuangAnimPlay("Chai_1", 1, 8, 9, 24, false, 0);
                } else if (CycleCickName(mouseHit.collider.gameObject, 9, 24)) {// 9 - 24
                    ManualChaiAndZhuangAnimPlay("Chai_2", 9, 24, 25, 28, false, 1);

                } else if (CycleCickName(mouseHit.collider.gameObject, 25, 28)) {// 25 - 28
                    ManualChaiAndZhuangAnimPlay("Chai_3", 25, 28, 29, 35, false, 2);
                } else if (CycleCickName(mouseHit.collider.gameObject, 29, 35)) {// 29 - 35
                    // The last group passes itself as the next range with isEnd true, so nothing
                    // is re-armed and the mode ends.
                    ManualChaiAndZhuangAnimPlay("Chai_4", 29, 35, 29, 35, true, 3);
                }
            }
        }
    }

    /// <summary>
    /// 手动装按钮
    /// </summary>
    public void ManualZhuangBtn() {
        if (IsAnimStopped()) {
            // CallAnimInter has already swapped the models and cleared the flags; the next two
            // lines repeat the swap.
            CallAnimInter("ZhuangState");

            //手动装判断
            guanMaoYi_Modle.SetActive(true);
            guanMaoYi_Modle_Show.SetActive(false);

            //初始化无碰撞
            for (int i = 1; i < guanMaoYi_Modle.transform.childCount; i++) {
                guanMaoYi_Modle.transform.GetChild(i).GetComponent<MeshCollider>().enabled = false;

                //初始化
                guanMaoYi_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOff();
            }

            //指定开启发光模型有碰撞
            for (int j = 29; j <= 35; j++) {
                // Assembly runs in reverse, so only group 4 (children 29–35) is armed at the
                // start.
                guanMaoYi_Modle.transform.GetChild(j).GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
                guanMaoYi_Modle.transform.GetChild(j).GetComponent<MeshCollider>().enabled = true;
            }

            // Set after CallAnimInter, which would otherwise clear it.
            manualZhuang = true;
            manualChai = false;
            partsShowState = false;

        } else {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }
    }

    /// <summary>
    /// 手动装动画逻辑
    /// </summary>
    private void ManualZhuangCall() {
        Ray mouseWordRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit mouseHit;

        if (Physics.Raycast(mouseWordRay, out mouseHit)) {
            if (Input.GetMouseButtonDown(0)) {
                if (CycleCickName(mouseHit.collider.gameObject, 29, 35)) {//29-35
                    // The index is the clicked group's number minus one. So the wait before the
                    // next group glows is 4 s after Zhuang_1, 2.5 s after Zhuang_2 and 6.5 s after
                    // Zhuang_3.
                    ManualChaiAndZhuangAnimPlay("Zhuang_1", 29, 35, 25, 28, false, 3);
                } else if (CycleCickName(mouseHit.collider.gameObject, 25, 28)) {
                    ManualChaiAndZhuangAnimPlay("Zhuang_2", 25, 28, 9, 24, false, 2);
                } else if (CycleCickName(mouseHit.collider.gameObject, 9, 24)) {//9-24
                    ManualChaiAndZhuangAnimPlay("Zhuang_3", 9, 24, 1, 8, false, 1);
                } else if (CycleCickName(mouseHit.collider.gameObject, 1, 8)) {//1-8
                    ManualChaiAndZhuangAnimPlay("Zhuang_4", 1, 8, 1, 8, true, 0);
                }
            }
        }
    }

    /// <summary>
    /// 部件展示按钮
    /// </summary>
    public void ManualPartsShowBtn() {
        if (IsAnimStopped()) {

            partsShowState = true;
            manualZhuang = false;
            manualChai = false;

            // Parts-show mode works on the translucent copy. The real model is deactivated, which
            // also takes its colliders out of the ray.
            guanMaoYi_Modle.SetActive(false);
            guanMaoYi_Modle_Show.SetActive(true);

            guanMaoYi_Modle_Show.GetComponent<Animation>().Play("ChaiState");
            for (int i = 1; i < guanMaoYi_Modle_Show.transform.childCount; i++) {
                for (int j = 0; j < guanMaoYi_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials.Length; j++) {
                    // Every material of parts 1 through the last is set to gray at alpha 0.15.
                    // Then part 1 alone is made opaque, and the single-pass loop below touches
                    // only its first material.
                    guanMaoYi_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials[j].color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
                }
            }

            for (int j = 1; j <= 1; j++) {
                guanMaoYi_Modle_Show.transform.GetChild(j).GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 1f);
            }

            for (int j = 1; j < guanMaoYi_Modle_Show.transform.childCount; j++) {
                // All part labels on the copy start hidden; ShowChosenPart shows the label for the
                // clicked part.
                guanMaoYi_Modle_Show.transform.GetChild(j).gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }

            // All four groups start as pending.
            isPartsShow1 = true;
            isPartsShow2 = true;
            isPartsShow3 = true;
            isPartsShow4 = true;
        } else {
            clickBtnTsInfor.SetActive(true);
            StartCoroutine("ClickBtnTsInforClose");
        }
    }

    /// <summary>
    /// 部件展示动画逻辑
    /// </summary>
    private void PartShow() {
        Ray mouseWordRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit mouseHit;
        if (Physics.Raycast(mouseWordRay, out mouseHit)) {
            if (Input.GetMouseButtonDown(0)) {
                // Groups are matched by name against the real model's children. This works only if
                // the copy's parts carry the same names as the real model's parts.
                if (CycleCickName(mouseHit.collider.gameObject, 1, 8)) {//1-8
                    // The clicked part is highlighted even if its group is already separated; a
                    // clip plays only while its group is still pending.
                    ShowChosenPart(mouseHit.collider.gameObject);

                    if (isPartsShow1) {
                        guanMaoYi_Modle_Show.GetComponent<Animation>().Play("Show_1");
                        isPartsShow1 = false;
                    }

                } else if (CycleCickName(mouseHit.collider.gameObject, 9, 24)) {//9-24
                    ShowChosenPart(mouseHit.collider.gameObject);

                    // Each group's click plays the clip that separates every still-pending group
                    // up to it, chosen by how many earlier groups are already done. Example from a
                    // fresh state: clicking group 3 plays Show_3_0 and clears flags 1–3. A later
                    // click on group 4 finds only flag 4 set and plays Chai_4.
                    if (isPartsShow1 && isPartsShow2) {
                        guanMaoYi_Modle_Show.GetComponent<Animation>().Play("Show_2_0");
                        isPartsShow1 = false;
                        isPartsShow2 = false;
                    } else if (!isPartsShow1 && isPartsShow2) {
                        guanMaoYi_Modle_Show.GetComponent<Animation>().Play("Chai_2");
                        isPartsShow2 = false;
                    }

                } else if (CycleCickName(mouseHit.collider.gameObject, 25, 28)) { //25-28
                    ShowChosenPart(mouseHit.collider.gameObject);

                    if (isPartsShow1 && isPartsShow2 && isPartsShow3) {
                        guanMaoYi_Modle_Show.GetComponent<Animation>().Play("Show_3_0");
                        isPartsShow1 = false;
                        isPartsShow2 = false;
                        isPartsShow3 = false;
                    } else if (!isPartsShow1 && isPartsShow2 && isPartsShow3) {
                        guanMaoYi_Modle_Show.GetComponent<Animation>().Play("Show_3_1");
                        isPartsShow2 = false;
                        isPartsShow3 = false;

                    } else if (!isPartsShow1 && !isPartsShow2 && isPartsShow3) {
                        guanMaoYi_Modle_Show.GetComponent<Animation>().Play("Chai_3");
                        isPartsShow3 = false;
                    }
                } else if (CycleCickName(mouseHit.collider.gameObject, 29, 35)) {//29-35
                    ShowChosenPart(mouseHit.collider.gameObject);

                    // From a fresh state, group 4 plays AutoChai and clears all four flags, so
                    // later clicks only highlight parts.
                    if (isPartsShow1 && isPartsShow2 && isPartsShow3 && isPartsShow4) {
                        guanMaoYi_Modle_Show.GetComponent<Animation>().Play("AutoChai");

                        isPartsShow1 = false;
                        isPartsShow2 = false;
                        isPartsShow3 = false;
                        isPartsShow4 = false;
                    } else if (!isPartsShow1 && isPartsShow2 && isPartsShow3 && isPartsShow4) {
                        guanMaoYi_Modle_Show.GetComponent<Animation>().Play("Show_4_0");

                        isPartsShow2 = false;
                        isPartsShow3 = false;
                        isPartsShow4 = false;
                    } else if (!isPartsShow1 && !isPartsShow2 && isPartsShow3 && isPartsShow4) {
                        guanMaoYi_Modle_Show.GetComponent<Animation>().Play("Show_4_1");

                        isPartsShow3 = false;
                        isPartsShow4 = false;
                    } else if (!isPartsShow1 && !isPartsShow2 && !isPartsShow3 && isPartsShow4) {
                        guanMaoYi_Modle_Show.GetComponent<Animation>().Play("Chai_4");
                        isPartsShow4 = false;
                    }
                }
            }
        }

    }

    /// <summary>
    /// 确保是在手动模式下的标识
    /// </summary>
    private void UpdatePartsShowState() {
        if (guanMaoYi_Modle_Show.GetComponent<Animation>().IsPlaying("Show_1") ||
            guanMaoYi_Modle_Show.GetComponent<Animation>().IsPlaying("Show_2_0") ||
            guanMaoYi_Modle_Show.GetComponent<Animation>().IsPlaying("Show_2_1") ||
            guanMaoYi_Modle_Show.GetComponent<Animation>().IsPlaying("Show_3_0") ||
            guanMaoYi_Modle_Show.GetComponent<Animation>().IsPlaying("Show_3_1") ||
            guanMaoYi_Modle_Show.GetComponent<Animation>().IsPlaying("Chai_3") ||
            guanMaoYi_Modle_Show.GetComponent<Animation>().IsPlaying("Show_4_0") ||
            guanMaoYi_Modle_Show.GetComponent<Animation>().IsPlaying("Show_4_1") ||
            guanMaoYi_Modle_Show.GetComponent<Animation>().IsPlaying("Chai_4") ||
            guanMaoYi_Modle_Show.GetComponent<Animation>().IsPlaying("AutoChai")) {
            // While any listed show clip plays, clicks are ignored; the state turns back on once
            // they stop.
            partsShowState = false;
        } else {
            partsShowState = true;
        }
    }

    /// <summary>
    /// 手动拆装动画
    /// </summary>
    /// <param name="animName"></param>
    /// <param name="openBox"></param>
    /// <param name="closeBox"></param>
    /// <param name="GlStart"></param>
    /// <param name="GlEnd"></param>
    /// <param name="isEnd"></param>
    /// <param name="index"></param>
    private void ManualChaiAndZhuangAnimPlay(string animName, int openBox, int closeBox, int GlStart, int GlEnd, bool isEnd, int index) {
        //重置发光模型
        for (int i = 1; i < guanMaoYi_Modle.transform.childCount; i++) {
            // All glow goes off first, so nothing is highlighted during the clip until the
            // coroutines re-arm the next group.
            guanMaoYi_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOff();
        }

        // Non-final step: the clicked group's colliders go off so it cannot be clicked again. Each
        // part of the next group then gets its own delayed coroutine.
        if (!isEnd) {
            //关闭碰撞
            for (int i = openBox; i <= closeBox; i++) {
                guanMaoYi_Modle.transform.GetChild(i).transform.GetComponent<MeshCollider>().enabled = false;
            }

            //GlStart-GlEnd手动拆下一次
            for (int i = GlStart; i <= GlEnd; i++) {
                // The index selects the wait: 0 gives 4 s, 1 gives 6.5 s, 2 gives 2.5 s and 3
                // gives 4 s. Any other value starts no coroutine and leaves the next group
                // unarmed.
                switch (index) {
                    case 0:
                        StartCoroutine(GlYanChi_0(i));
                        break;
                    case 1:
                        StartCoroutine(GlYanChi_1(i));
                        break;
                    case 2:
                        StartCoroutine(GlYanChi_2(i));
                        break;
                    case 3:
                        StartCoroutine(GlYanChi_3(i));
                        break;
                }

            }

        }

        //最后一个动画播放完成后距离全关闭碰撞
        if (isEnd) {
            // Final step: the last group's colliders go off and both manual flags clear, so Update
            // stops polling clicks. The clip below still plays.
            for (int i = openBox; i <= closeBox; i++) {
                guanMaoYi_Modle.transform.GetChild(i).transform.GetComponent<MeshCollider>().enabled = false;
                manualChai = false;
                manualZhuang = false;
            }
        }
        // The clip starts in the same frame as the click, after the colliders have changed.
        guanMaoYi_Modle.GetComponent<Animation>().Play(animName);
    }

    /// <summary>
    /// 动画延迟回复模型发光与部件碰撞
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    IEnumerator GlYanChi_0(int i) {
        // Waits, turns on the part's cyan glow, then waits 0.5 s more before enabling its
        // collider, so the part glows briefly before it can be clicked. This variant is used when
        // the clicked group is group 1.
        yield return new WaitForSeconds(4.00f);

        guanMaoYi_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        yield return new WaitForSeconds(0.5f);
        guanMaoYi_Modle.transform.GetChild(i).GetComponent<MeshCollider>().enabled = true;
    }
    /// <summary>
    /// Same pattern with a 6.5 s first wait, used when the clicked group is group 2 in either mode.
    /// </summary>
    IEnumerator GlYanChi_1(int i) {
        yield return new WaitForSeconds(6.50f);

        guanMaoYi_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        yield return new WaitForSeconds(0.5f);
        guanMaoYi_Modle.transform.GetChild(i).GetComponent<MeshCollider>().enabled = true;

    }
    /// <summary>
    /// Same pattern with a 2.5 s first wait, used when the clicked group is group 3.
    /// </summary>
    IEnumerator GlYanChi_2(int i) {
        yield return new WaitForSeconds(2.50f);

        guanMaoYi_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        yield return new WaitForSeconds(0.5f);
        guanMaoYi_Modle.transform.GetChild(i).GetComponent<MeshCollider>().enabled = true;
    }
    /// <summary>
    /// Same pattern with a 4 s first wait, used when the clicked group is group 4.
    /// </summary>
    IEnumerator GlYanChi_3(int i) {
        yield return new WaitForSeconds(4.00f);

        guanMaoYi_Modle.transform.GetChild(i).GetComponent<HighlightableObject>().FlashingOn(Color.clear, Color.cyan, 0.8f);
        yield return new WaitForSeconds(0.5f);
        guanMaoYi_Modle.transform.GetChild(i).GetComponent<MeshCollider>().enabled = true;
    }

    /// <summary>
    /// 检测碰撞父物体是否能对应部件模型区间
    /// </summary>
    /// <param name="hit"></param>
    /// <param name="startIndex"></param>
    /// <param name="endIndex"></param>
    /// <returns></returns>
    bool CycleCickName(GameObject hit, int startIndex, int endIndex) {
        // Compares names rather than object identity, so a hit on any object named like a child in
        // the range counts. The first match returns true, and a range with start greater than end
        // returns false.
        for (int i = startIndex; i <= endIndex; i++) {
            if (hit.gameObject.name == guanMaoYi_Modle.transform.GetChild(i).gameObject.name) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 部件展示动画
    /// </summary>
    /// <param name="obj"></param>
    private void ShowChosenPart(GameObject obj) {
        //同步初始化所有部件材质颜色
        for (int i = 1; i < guanMaoYi_Modle_Show.transform.childCount; i++) {
            // Every part is reset to translucent before the chosen one is made opaque, so after a
            // click exactly one part is opaque.
            for (int j = 0; j < guanMaoYi_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials.Length; j++) {
                guanMaoYi_Modle_Show.transform.GetChild(i).GetComponent<MeshRenderer>().materials[j].color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
            }
        }

        //指定部件展示亮变化颜色
        for (int j = 0; j < obj.GetComponent<MeshRenderer>().materials.Length; j++) {
            obj.GetComponent<MeshRenderer>().materials[j].color = new Color(0.58f, 0.58f, 0.58f, 1f);
        }

        //部件展示时，关闭内部所有标注text
        for (int j = 1; j < guanMaoYi_Modle_Show.transform.childCount; j++) {
            guanMaoYi_Modle_Show.transform.GetChild(j).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }

        // The clicked part's label is shown only when the hit object's root has this exact name;
        // otherwise the colors change but no label appears.
        if (obj.transform.root.name == "DXJJ_SiChuTouGuanMaoYi01_Show") {
            obj.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// 监测动画是否播放，从而提示客户
    /// </summary>
    /// <returns></returns>
    private bool IsAnimStopped() {
        for (int i = 0; i < guanMaoYi_Modle.GetComponent<Animation>().GetClipCount(); i++) {
            if (guanMaoYi_Modle.GetComponent<Animation>().IsPlaying(animName[i])) {
                // False while any clip plays, true when the model is idle.
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 点击按钮提示时间3s
    /// </summary>
    /// <returns></returns>
    IEnumerator ClickBtnTsInforClose() {
        // WaitForSeconds follows Time.timeScale, so the hint stays for 3 seconds of scaled time.
        yield return new WaitForSeconds(3);
        clickBtnTsInfor.SetActive(false);
    }

    /// <summary>
    /// 正放后动画碰撞产生提前出现零件名称时限处理
    /// </summary>
    private void ChaiAnimLate_ShowBiaoZhu() {
        // Checked every frame from Update. Once AutoChai's normalized time reaches 0.98, all part
        // labels are switched on again on each frame this holds.
        if (guanMaoYi_Modle.GetComponent<Animation>()["AutoChai"].normalizedTime >= .98) {
            for (int i = 1; i < guanMaoYi_Modle.transform.childCount; i++) {
                guanMaoYi_Modle.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 点击切换其余模式的关闭方法
    /// </summary>
    private void CloseChaiAnimLate_ShowBiaoZhu() {
        // Hides every part label on the real model. CallAnimInter calls this after starting each
        // clip.
        for (int i = 1; i < guanMaoYi_Modle.transform.childCount; i++) {
            guanMaoYi_Modle.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
