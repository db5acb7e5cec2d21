/*
 * Vector3 helpers return a copy with one component replaced, and a scalar random walk gives one
 * random step.
 */
using UnityEngine;

public static class UtilMath
{
    /// y軸のみを設定したものを返す
    public static Vector3 SetY( this Vector3 p , float y) { p.y = y ; return p ; }

    /// z軸のみを設定したものを返す
    public static Vector3 SetZ( this Vector3 p , float z) { p.z = z ; return p ; }

    /// ランダムウォーク（-1 ~ 1）
    public static float ScalarRandomWalk(float initial , float walkSpeed)
    {
        // Random.value in 0..1 maps to -1..1, so initial 5 with walkSpeed 2 lands between 3 and 7.
        return initial + (Random.value * 2 - 1) * walkSpeed ;
    }
}
