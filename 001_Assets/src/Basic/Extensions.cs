using System;

namespace Basic
{
    // Small helpers that the game calls on plain values.
    public static class Extensions
    {
        // 随机取一个
        public static T Random<T>(this T[] array)
        {
            return array[UnityEngine.Random.Range(0, array.Length)];
        }

        // 装箱的整数或枚举取整数值
        public static int Int(this object value)
        {
            return Convert.ToInt32(value);
        }
    }
}
