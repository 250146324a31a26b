/*
 * Installs leveling on an object that also has an object installer and a statistics installer.
 * Install first copies the statistics installer's base values into the leveling config, then
 * creates a LevelingObjectManager for the container.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Leveling.Data;
using UnityEngine;

namespace ElleLia.VF.Leveling.Logic
{
  [RequireComponent(typeof(ObjectInstaller))]
  [RequireComponent(typeof(StatisticsObjectInstaller))]
  [DisallowMultipleComponent]
  public class LevelingObjectInstaller : ObjectContainerInstaller
  {
    [SerializeField] private LevelingObjectConfigSO _config;

    public LevelingObjectConfigSO Config => _config;

    public override void Install()
    {
      RefreshInitialValues();
      new LevelingObjectManager(Container, _config);
    }

    private void RefreshInitialValues()
    {
      StatisticsObjectInstaller statisticsObjectInstaller = GetComponent<StatisticsObjectInstaller>();

      // Each matching entry's initial value is overwritten from the statistics config, so level-1
      // values equal the base stats. The write goes to the asset object itself, not to a
      // per-object copy.
      for (int i = 0; i < statisticsObjectInstaller.Config.StatisticsData.Length; i++)
        for (int j = 0; j < _config.StatValues.Count; j++)
          if (statisticsObjectInstaller.Config.StatisticsData[i].StatisticID.Value == _config.StatValues[j].StatisticID.Value)
            _config.StatValues[j].InitialValue = statisticsObjectInstaller.Config.StatisticsData[i].Value;
    }
  }
}
