/*
 * Contract for a per-object leveling component: it tracks the current level, raises an event when
 * levels are added, and returns statistic values for the current or a given level.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Leveling.Data;
using System;

namespace ElleLia.VF.Leveling.Logic
{
  public interface ILevelingObjectManager : ILogicManager<IObjectContainer>, IInitializeElement, IDisposeElement
  {
    LevelingObjectConfigSO Config { get; }

    int CurrentLevel { get; }

    event System.Action OnLevelUp;

    void AddLevel(int p_levels = 1);
    float GetValue(IStatistic p_statistic);
    float GetValue(IStatistic p_statistic, int p_level);
    bool HasMaximumLevel();
  }
}
