// Builds each scene's objects in code, as Unity's loader would build them from the scene file, and
// sets the scripts' serialized and public fields by reflection. No scene files and no art: a part
// is a plain wood-coloured object with a MeshRenderer and a collider, placed apart from the others.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Set when a scene has been built; the start then runs one more frame so its scripts start.
    /// </summary>
    public static bool loaded;
    private static readonly Material wood = new Material { color = new Color(0.6f, 0.4f, 0.2f, 1f) };

    public static void Register()
    {
        Add("0_MainScene", () => Canvas<JiaJuUIContr>().gameObject.AddComponent<MainUIScript>());
        Add("04_BaXianZhuo", () => Canvas<JiaJuUIContr>());
        Add("CeShi", () => Canvas<JiaJuUIContr>());
        foreach (string name in "Main S02_ZhongJiao S03_TZi S04_JiaTou S05_CuanBian S06_YanDaiWo S07_MenTou S08_ZouMaQiao S09_QiDing S10_ChaJian".Split(' '))
        {
            Add(name, () => Canvas<UIControl>());
        }
        Add("01_QuanYi", () =>
        {
            CallAnim script = Furniture<CallAnim>("quanYi", "quanYiPartsShow", "02QuanYi", 40, 1, 0,
                "ChaiState AutoChai ZhuangState AutoZhuang YiBian1 KaoBeiLianBanGun2 MianXinBan3 Other4 ZhuangOther1 ZhuangMianXinBan2 ZhuangKaoBeiLianBanGun3 ZhuangYiBian4",
                "ChaiState YiBian1 Show2 KaoBeiLianBanGun2 Show3_01 Show3_02 MianXinBan3 AutoChai Show4_01 Show4_02 Other4");
            Set(script, "mainCamera", Camera.main);
            Set(script, "chair_Anim", GameObject.Find("quanYi").GetComponent<Animation>());
            script.anim_Name = new string[0];
        });
        Add("02_GuanMaoYi", () => Furniture<CallAnim_GuanMaoYi>("guanMaoYi_Modle", "guanMaoYi_Modle_Show", "DXJJ_SiChuTouGuanMaoYi01_Show", 36, 1, 0,
            "ChaiState AutoChai ZhuangState AutoZhuang Chai_1 Chai_2 Chai_3 Chai_4 Zhuang_1 Zhuang_2 Zhuang_3 Zhuang_4",
            "ChaiState AutoChai Show_1 Show_2_0 Chai_2 Show_3_0 Show_3_1 Chai_3 Show_4_0 Show_4_1 Chai_4"));
        Add("03_QiaoTouAn", () => Furniture<CallAnim_QiaoTouAn>("qiaoTouAn_Modle", "qiaoTouAn_Modle_Show", "DXJJ_QiaoTouAn001_Show", 12, 0, 0,
            "ChaiState AutoChai ZhuangState AutoZhuang Chai_1 Chai_2 Zhuang_1 Zhuang_2", "ChaiState Chai_1 Chai_2"));
        Add("05_YuanJiaoGui", () => Furniture<CallAnim_YuanJiaoZhuo>("yuanJIaoZhuo_Modle", "yuanJIaoZhuo_Modle_Show", "07YuanJiaoGui_Show", 7, 0, 5,
            "ChaiState AutoChai ZhuangState AutoZhuang Chai_1 Chai_2 Chai_3 Zhuang_1 Zhuang_2 Zhuang_3", "ChaiState AutoChai"));
        Add("06_DingXiangGui", () => Furniture<CallAnim_DingXiangGui>("dingXiangGui_Modle", "dingXiangGui_Modle_Show", "DXJJ_DingXiangGui002_Show", 35, 0, 4,
            "ChaiState AutoChai ZhuangState AutoZhuang Chai_1 Chai_2 Zhuang_1 Zhuang_2", "ChaiState AutoChai", 5));
        Add("07_JiaZiChuang", () => Furniture<CallAnim_JiaZiChuang>("jiaZiChuang_Modle", "jiaZiChuang_Modle_Show", "DXJJ_JiaZiChuang001_Show", 22, 0, 21,
            "ChaiState AutoChai ZhuangState AutoZhuang Chai_1 Chai_2 Chai_3 Zhuang_1 Zhuang_2 Zhuang_3", "ChaiState AutoChai"));
        Add("S01_BaoJianSun", BaoJianSun);
        Add("DragPosition", () =>
        {
            GameObject cube = Make("Cube", null, true, 4);
            cube.AddComponent<MeshRenderer>().sharedMaterial = new Material { color = new Color(1f, 0.5f, 0f, 1f) };
            cube.AddComponent<BoxCollider>();
            cube.AddComponent<DragPosition>();
        });
    }

    /// <summary>
    /// Every scene has a camera at z = -10 looking at the parts; the mouse over it is over (0, 0).
    /// </summary>
    private static void Add(string name, Action build)
    {
        Engine.scenesInBuild[name] = () =>
        {
            Make("MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
            build();
            loaded = true;
        };
    }

    /// <summary>
    /// The UI script with its two panels and their texts, the fields JiaJuUIContr and UIControl share.
    /// </summary>
    private static T Canvas<T>() where T : MonoBehaviour, new()
    {
        T ui = Make("Canvas").AddComponent<T>();
        GameObject intro = Make("PanelXiTongJieShao", ui.gameObject, false);
        GameObject help = Make("PanelHelp", ui.gameObject, false);
        Set(ui, "panelXiTongJieShao", intro);
        Set(ui, "panelHelp", help);
        Set(ui, "textXTJS", Make("TextXTJS", intro).AddComponent<Text>());
        Set(ui, "textHelp", Make("TextHelp", help).AddComponent<Text>());
        return ui;
    }

    /// <summary>
    /// A furniture scene: its UI, the hint, the working model and the parts view (inactive), both
    /// with the same parts, and the scene's script. Children before firstPart are not parts; the
    /// first clickObjs parts of the working model fill ClickObj. Every part has a label but the
    /// unlabelled one, as some parts of the scenes whose scripts check for a label have none.
    /// </summary>
    private static T Furniture<T>(string modelField, string showField, string showName, int children, int firstPart, int clickObjs, string modelClips, string showClips, int unlabelled = -1) where T : MonoBehaviour, new()
    {
        Canvas<JiaJuUIContr>();
        T script = Make("GameManager").AddComponent<T>();
        Set(script, "clickBtnTsInfor", Make("clickBtnTsInfor", null, false));
        GameObject model = Model(modelField, children, firstPart, modelClips, unlabelled);
        Set(script, modelField, model);
        GameObject show = Model(showName, children, firstPart, showClips, unlabelled);
        show.SetActive(false);
        Set(script, showField, show);
        if (clickObjs > 0)
        {
            Set(script, "ClickObj", Enumerable.Range(0, clickObjs).Select(i => model.transform.GetChild(i).gameObject).ToArray());
        }
        return script;
    }

    private static GameObject Model(string name, int children, int firstPart, string clips, int unlabelled)
    {
        GameObject model = Make(name);
        Animation animation = model.AddComponent<Animation>();
        foreach (string clip in clips.Split(' '))
        {
            animation.AddClip(new AnimationClip { length = Length(clip) }, clip);
        }
        for (int i = 0; i < children; i++)
        {
            if (i < firstPart)
            {
                Make("Base" + i.ToString("00"), model);
                continue;
            }
            GameObject part = Part<MeshCollider>("Part" + i.ToString("00"), model, 2 * i);
            part.AddComponent<HighlightableObject>();
            if (i != unlabelled)
            {
                Make(part.name + "_Label", part, false, 2 * i);
            }
        }
        return model;
    }

    /// <summary>
    /// Pose clips are a fraction of a second, whole runs a few seconds, and a step is shorter than
    /// the delay the scripts wait after it.
    /// </summary>
    private static float Length(string clip)
    {
        if (clip.EndsWith("State") || clip.EndsWith("Closed") || clip.EndsWith("Opend"))
        {
            return 0.2f;
        }
        return clip.StartsWith("Auto") || clip.StartsWith("BaoJianSun") ? 4f : 1.5f;
    }

    private static void BaoJianSun()
    {
        Canvas<UIControl>();
        S01BaoJianSun script = Make("GameManager").AddComponent<S01BaoJianSun>();
        script.baoJianSun = Make("baoJianSun");
        Animation animation = script.baoJianSun.AddComponent<Animation>();
        foreach (string clip in "BaoJianSun_Open BaoJianSun_Close BaoJianSun_Closed BaoJianSun_Opend Chai01 Chai023 Chai04 Chai05 Zhuang05 Zhuang04 Zhuang023 Zhuang01".Split(' '))
        {
            animation.AddClip(new AnimationClip { length = Length(clip) }, clip);
        }
        script.BaoJianSunT = Make("BaoJianSunT");
        string[] names = { "BJS01_TuiZu", "BJS02_YaTiao01", "BJS02_YaTiao02", "BJS03_BianMoFuTi", "BJS04_BianMoMuTi" };
        for (int i = 0; i < names.Length; i++)
        {
            string n = (i + 1).ToString("00");
            GameObject piece = Part<BoxCollider>(names[i], script.baoJianSun, 2 * i);
            Set(script, "bJS" + n, piece);
            Set(script, "bJSFlash" + n, piece.AddComponent<HighlightableObject>());
            Set(script, "bJS" + n + "T", Part<BoxCollider>(names[i], script.BaoJianSunT, 2 * i));
            Set(script, "biaoZhu" + n, Make("BiaoZhu" + n, null, false));
            Set(script, "biaoZhuT" + n, Make("BiaoZhuT" + n, null, false));
            Set(script, "sprite" + n, new Sprite { name = names[i] });
        }
        script.BaoJianSunT.SetActive(false);
        script.camerView = Make("CamerView", null, false);
        script.zhiShiDian = Make("ZhiShiDian", null, false);
        GameObject panel = Make("PanelContent");
        panel.AddComponent<RectTransform>();
        script.panelContent = panel.AddComponent<Image>();
        script.textName = Make("TextName").AddComponent<Text>();
        script.scrollBarValue = Make("ScrollBar");
        script.scrollBarValue.AddComponent<Scrollbar>();
    }

    private static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        obj.transform.position = new Vector3(x, 0, 0);
        obj.SetActive(active);
        return obj;
    }

    private static GameObject Part<TCollider>(string name, GameObject parent, float x) where TCollider : Collider, new()
    {
        GameObject part = Make(name, parent, true, x);
        part.AddComponent<MeshRenderer>().sharedMaterial = wood;
        part.AddComponent<TCollider>();
        return part;
    }

    private static void Set(object script, string field, object value)
    {
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
    }
}
