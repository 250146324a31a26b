/*
 * Holds per-object leveling data as a Unity asset: a level cap, a starting level, and, for each
 * statistic, an initial value plus a table of values for higher levels. The leveling manager reads
 * these entries to answer statistic values, and the installer overwrites the initial values at
 * install time. Insert lets code add or replace an entry by statistic id.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Statistics.Data;
using ElleLia.Helpers;
using UnityEngine;

namespace ElleLia.VF.Leveling.Data
{
  /// <summary>
  /// Config for leveling logic objects.
  /// </summary>
  [System.Serializable]
  [CreateAssetMenu(menuName = "Configs/Leveling/Leveling Object")]
  public class LevelingObjectConfigSO : ScriptableObject
  {
    [SerializeField, Range(1, 100)] private int _maxLevel;
    [SerializeField, Range(1, 100)] private int _startingLevel;

    [SerializeField] private List<StatisticValues> _statValues;

    public int StartingLevel => _startingLevel;
    public int MaxLevel => _maxLevel;
    public List<StatisticValues> StatValues => _statValues;

    /// <summary>
    /// Removes only the first entry whose statistic id matches, then appends the new one, so a
    /// replaced statistic moves to the end of the list.
    /// </summary>
    public void Insert(UlongID p_statisticID, float p_initialValue, float[] p_values)
    {
      for (int i = 0; i < _statValues.Count; i++)
      {
        if (_statValues[i].StatisticID == p_statisticID)
        {
          _statValues.RemoveAt(i);
          break;
        }
      }
      _statValues.Add(new StatisticValues(p_statisticID, p_initialValue, p_values));
    }

    [System.Serializable]
    public class StatisticValues
    {
      [SerializeField] private InspectorStatisticReference _statisticReference;
      public float InitialValue;
      /// <summary>
      /// Level 2 reads index 0, level 3 reads index 1, and so on; levels past the end reuse the
      /// last entry.
      /// </summary>
      [SerializeField] private float[] _levelValues;

      public UlongID StatisticID => new UlongID(_statisticReference.ReferenceID);
      public float[] LevelValues => _levelValues;

      public StatisticValues() { }

      /// <summary>
      /// Stores the id as hex text on a new inspector reference, and StatisticID rebuilds a UlongID
      /// from that reference each time it is read.
      /// </summary>
      public StatisticValues(UlongID p_statisticID, float p_initialValue, float[] p_levelValues)
      {
        if (_statisticReference == null)
          _statisticReference = new InspectorStatisticReference();

        _statisticReference.ReferenceID.HexId = p_statisticID.ToHex();
        this.InitialValue = p_initialValue;
        this._levelValues = p_levelValues;
      }
    }
  }
}
