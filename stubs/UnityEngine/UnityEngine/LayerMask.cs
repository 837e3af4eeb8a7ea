// Stand-in for the engine's LayerMask: layer bit masks and the project's layer names (built-in ones plus those the host adds).
namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>
        /// Layer names sit in a static array that the host fills through Add and clears with Reset,
        /// whereas Unity reads them from the project's layer settings.
        /// </summary>
        static readonly string[] names = new string[32];
        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        public static int NameToLayer(string layerName) => System.Array.IndexOf(names, layerName);
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames) { var i = NameToLayer(n); if (i >= 0) mask |= 1 << i; }
            return mask;
        }

        internal static int Add(string name)
        {
            var i = NameToLayer(name);
            if (i >= 0) return i;
            i = System.Array.FindIndex(names, 8, n => n == null);
            names[i] = name;
            return i;
        }

        internal static void Reset()
        {
            System.Array.Clear(names);
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
        }

        static LayerMask() => Reset();
    }
}
