// Stand-in for the Unity engine's Cinemachine package: an impulse only counts as a camera shake.
namespace Cinemachine
{
    public class CinemachineImpulseSource : UnityEngine.Behaviour
    {
        public void GenerateImpulse() { UnityEngine.Host.Impulses++; }
    }
}
