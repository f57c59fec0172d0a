// Stand-in for the Cardboard headset kit, which can't be had here: the plain members src/ sets.
using UnityEngine;

public class Cardboard : MonoBehaviour { public bool VRModeEnabled = true; }

public class CardboardHead : MonoBehaviour
{
    public bool trackPosition = true;
    public bool trackRotation = true;
}

public class StereoController : MonoBehaviour
{
    public int updates;
    public void UpdateStereoValues() { updates++; }
}
