// Stand-in for Unity Localization's Components and SmartFormat.PersistentVariables namespaces, which the game names but does not use.
namespace UnityEngine.Localization.Components
{
    public class LocalizeStringEvent : MonoBehaviour
    {
    }
}

namespace UnityEngine.Localization.SmartFormat.PersistentVariables
{
    public interface IVariable
    {
    }
}
