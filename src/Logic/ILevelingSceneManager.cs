/*
 * Contract for a scene-wide leveling manager that only exposes its scene config.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Leveling.Data;

namespace ElleLia.VF.Leveling.Logic
{
  public interface ILevelingSceneManager : ILogicManager<ISceneContainer>
  {
    LevelingSceneConfigSO Config { get; }
  }
}
