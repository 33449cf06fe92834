// Stand-in for Edy's Vehicle Physics input component (EVP.VehicleStandardInput); not the real asset. Only the touch switch UIHandler reads.
using UnityEngine;

namespace EVP
{
    public class VehicleStandardInput : MonoBehaviour
    {
        public bool isTouchEnable = true;
    }
}
