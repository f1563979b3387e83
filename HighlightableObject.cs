using UnityEngine;

/// <summary>
/// Makes a part flash between two colours so the player sees which parts to click next. The
/// renderer that draws the highlight is not part of these scripts; this works out its colour.
/// </summary>
public class HighlightableObject : MonoBehaviour
{
    //闪烁的两种颜色
    private Color flashingColorMin;
    private Color flashingColorMax;
    //每秒闪烁次数
    private float flashingFreq;

    //是否正在闪烁
    public bool flashing { get; private set; }
    //当前帧的高亮颜色，不闪烁时为透明
    public Color currentColor { get; private set; } = Color.clear;

    /// <summary>
    /// 开始在两种颜色之间闪烁，freq为每秒闪烁次数
    /// </summary>
    public void FlashingOn(Color color1, Color color2, float freq)
    {
        flashingColorMin = color1;
        flashingColorMax = color2;
        flashingFreq = freq;
        flashing = true;
    }

    /// <summary>
    /// 停止闪烁
    /// </summary>
    public void FlashingOff()
    {
        flashing = false;
        currentColor = Color.clear;
    }

    private void Update()
    {
        // A sine over time at the flashing frequency moves the colour from one end to the other
        // and back once per flash.
        if (flashing)
        {
            float t = 0.5f + 0.5f * Mathf.Sin(2f * Mathf.PI * flashingFreq * Time.time);
            currentColor = Color.Lerp(flashingColorMin, flashingColorMax, t);
        }
    }
}
