/*
 * Tracks an object's level and supplies level-dependent values for statistics. InitializeElement
 * gets the statistics manager and hooks GetValue onto each configured statistic's OnGetValue, so
 * those statistics take their value from this class. DisposeElement unhooks them and must run
 * after initialization, since it reuses the stored manager. AddLevel clamps to the cap, asks each
 * statistic to publish an update, then raises OnLevelUp.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Leveling.Data;
using System;
using UnityEngine;

namespace ElleLia.VF.Leveling.Logic
{
  public class LevelingObjectManager : LogicManager<IObjectContainer>, ILevelingObjectManager
  {
    public event System.Action OnLevelUp;

    private IStatisticsObjectManager _statisticsManager;

    public LevelingObjectConfigSO Config { get; }

    public int CurrentLevel { get; private set; }

    public LevelingObjectManager(IObjectContainer p_container, LevelingObjectConfigSO p_config) : base(p_container)
    {
      this.Config = p_config;
      this.CurrentLevel = Config.StartingLevel;
    }

    public void InitializeElement()
    {
      _statisticsManager = Container.GetElement<IStatisticsObjectManager>(isRequired: true);

      for (int i = 0; i < Config.StatValues.Count; i++)
      {
        var statInfo = Config.StatValues[i];
        var statistic = _statisticsManager.GetStatistic(statInfo.StatisticID.GetUintID(), isRequired: true);
        statistic.OnGetValue += GetValue;
      }
    }

    public void DisposeElement()
    {
      for (int i = 0; i < Config.StatValues.Count; i++)
      {
        var statInfo = Config.StatValues[i];
        var statistic = _statisticsManager.GetStatistic(statInfo.StatisticID.GetUintID(), isRequired: true);
        statistic.OnGetValue -= GetValue;
      }
    }

    public void AddLevel(int p_levels = 1)
    {
      if (p_levels <= 0)
        return;

      // Zero or negative input is ignored. For example, at level 98 with a cap of 100, AddLevel(5)
      // gives 100. Statistics still publish and OnLevelUp still fires when the level is already at
      // the cap.
      CurrentLevel = Mathf.Min(CurrentLevel + p_levels, Config.MaxLevel);

      UpdateStatistics();

      OnLevelUp?.Invoke();
    }

    public float GetValue(IStatistic p_statistic)
      => GetValue(p_statistic, CurrentLevel);

    public float GetValue(IStatistic p_statistic, int p_level)
    {
      for (int i = 0; i < Config.StatValues.Count; i++)
      {
        var statInfo = Config.StatValues[i];

        if (statInfo.StatisticID.GetUintID() != p_statistic.Definition.ElementID)
          continue;

        // Level 1 or below, or an empty or missing table, gives the initial value. Level n reads
        // index n-2, and levels past the table reuse its last entry: with 3 entries, level 7 reads
        // index 2.
        return (p_level <= 1 || statInfo.LevelValues == null || statInfo.LevelValues.Length <= 0)
         ? statInfo.InitialValue
         : (p_level - 2 < statInfo.LevelValues.Length) ?
            statInfo.LevelValues[p_level - 2] : statInfo.LevelValues[statInfo.LevelValues.Length - 1];
      }

      // A statistic with no config entry gets 0.
      return default;
    }

    public bool HasMaximumLevel()
    {
      return CurrentLevel >= Config.MaxLevel;
    }

    private void UpdateStatistics()
    {
      for (int i = 0; i < Config.StatValues.Count; i++)
      {
        var statInfo = Config.StatValues[i];
        var statistic = _statisticsManager.GetStatistic(statInfo.StatisticID.GetUintID(), isRequired: true);
        statistic.PublishValueUpdate();
      }
    }
  }
}
