/*
 * Empty asset type that the scene-level leveling manager receives as its config.
 */
using UnityEngine;

namespace ElleLia.VF.Leveling.Data
{
  [CreateAssetMenu(menuName = "Configs/Leveling/Leveling Scene Config")]
  public class LevelingSceneConfigSO : ScriptableObject
  {
  
  }
}
