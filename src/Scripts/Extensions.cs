/*
 * Extension methods that forward to the static helpers of Behavior, ColorTrans and TextureParam,
 * so they can be called on a GameObject, Transform or SkillTypes value.
 */
using UnityEngine;

/// <summary>
/// 拡張メソッド
/// </summary>
public static class Extensions
{
    public static GameObject CreateComponent<T>(this GameObject g, Behavior.Behavior.callback func = null, params object[] args) where T : Behavior.Behavior
    {
        return Behavior.Behavior.CreateComponent<T>(g, func, args);
    }

    public static void SetAlphaAll(this GameObject g, float a, float time)
    {
        Behavior.ColorTrans.SetAlphaAll(g, a, time);
    }

    public static RectTransform AsRect(this Transform t)
    {
        // Gives null when the transform is not a RectTransform.
        return t as RectTransform;
    }

    public static TextureList toTextureList(this SkillTypes type)
    {
        return TextureParam.toTextureList(type);
    }
}
