// Stand-in for Unity.Mathematics: the one function these scripts call, handed on to System.Math.
namespace Unity.Mathematics
{
    public static class math
    {
        public static float clamp(float x, float a, float b) => System.Math.Clamp(x, a, b);
    }
}
