/*
 * Scene-scoped leveling manager that keeps the config it is given and passes its scene container
 * on to the LogicManager base.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Leveling.Data;

namespace ElleLia.VF.Leveling.Logic
{
  public class LevelingSceneManager : LogicManager<ISceneContainer>, ILevelingSceneManager
  {
    public LevelingSceneConfigSO Config { get; }

    public LevelingSceneManager(ISceneContainer p_container, LevelingSceneConfigSO p_config) : base(p_container)
    {
      this.Config = p_config;
    }
  }
}
