// Stand-in for the Unity engine's Cinemachine package: an impulse only counts as a camera shake.
namespace Cinemachine
{
    public class CinemachineImpulseSource : UnityEngine.Behaviour
    {
        public void GenerateImpulse() { UnityEngine.Host.Impulses++; }
    }
}

// AtmAttacker imports this namespace and uses nothing from it; a namespace needs a type to exist.
namespace Cinemachine.Utility
{
    internal static class Placeholder { }
}
