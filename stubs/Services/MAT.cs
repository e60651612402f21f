// Stand-in for the MAT ad-attribution SDK: it prints what it would measure.
using UnityEngine;

namespace MATSDK
{
    public class MATBinding
    {
        public static void Init(string advertiserId, string conversionKey) { Debug.Log("[mat] initialized"); }

        public static void MeasureSession() { Debug.Log("[mat] session measured"); }
    }
}
