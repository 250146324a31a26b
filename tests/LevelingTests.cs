/*
 * xUnit tests for the leveling config and managers, built with the Engine helpers so that objects
 * are created, started and destroyed as in the example. xUnit creates a new class instance for
 * each test, so the _config field gives every test its own config with starting level 1 and
 * maximum 4. StartObject inserts health's row before building the object and stores the manager
 * and the health statistic for the test to use. The first test uses the config alone, and the last
 * builds a Zenject container instead of an object.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Leveling.Data;
using ElleLia.VF.Leveling.Example;
using ElleLia.VF.Leveling.Logic;
using UnityEngine;
using Xunit;
using Zenject;

namespace ElleLia.VF.Leveling.Tests
{
  public class LevelingTests
  {
    private readonly LevelingObjectConfigSO _config = Engine.CreateLevelingConfig(1, 4);
    private GameObject _gameObject;
    private ILevelingObjectManager _manager;
    private IStatistic _health;

    /// <summary>
    /// Statistic 1 is health, with base value 100 and row 120, 150. Statistic 2 is attack, with
    /// base value 10, and has no row until a test inserts one.
    /// </summary>
    private void StartObject()
    {
      _config.Insert(new UlongID(1), 0, new[] { 120f, 150f });
      _gameObject = Engine.CreateObject(Engine.CreateStatisticsConfig(100, 10), _config);
      IObjectContainer container = _gameObject.GetComponent<LevelingObjectInstaller>().Container;
      _manager = container.GetElement<ILevelingObjectManager>(isRequired: true);
      _health = container.GetElement<IStatisticsObjectManager>(isRequired: true).GetStatistic(1, isRequired: true);
    }

    [Fact]
    public void InsertAddsAndMovesAReplacedEntryToTheEnd()
    {
      _config.Insert(new UlongID(1), 1, new[] { 2f });
      _config.Insert(new UlongID(2), 3, new[] { 4f });
      // Inserting ID 1 again replaces its entry and moves it last, so the list ends as 2 then 1,
      // with 1 holding the newer values 5 and { 6 }.
      _config.Insert(new UlongID(1), 5, new[] { 6f });

      Assert.Equal(2, _config.StatValues.Count);
      Assert.Equal(new UlongID(2), _config.StatValues[0].StatisticID);
      Assert.Equal(new UlongID(1), _config.StatValues[1].StatisticID);
      Assert.Equal(5, _config.StatValues[1].InitialValue);
      Assert.Equal(new[] { 6f }, _config.StatValues[1].LevelValues);
    }

    [Fact]
    public void InstallCopiesBaseValuesAndRegistersTheManagerAtTheStartingLevel()
    {
      StartObject();

      Assert.Equal(100, _config.StatValues[0].InitialValue);
      Assert.Equal(1, _manager.CurrentLevel);
    }

    [Fact]
    public void StatisticsReadTheLevelTable()
    {
      StartObject();
      // Attack's entry is inserted after the object has started, with initial value 7 and no level
      // values, so level 3 still reads 7.
      _config.Insert(new UlongID(2), 7, new float[0]);
      IStatistic attack = _gameObject.GetComponent<LevelingObjectInstaller>().Container
        .GetElement<IStatisticsObjectManager>(isRequired: true).GetStatistic(2, isRequired: true);

      // The value is changed after install to show that the statistic reads the table on every
      // access. At level 1, health gives this initial value of 90; level 2 gives the first row
      // value, 120, and level 9, past the row, gives the last value, 150.
      _config.StatValues[0].InitialValue = 90;
      Assert.Equal(90, _health.Value);
      Assert.Equal(120, _manager.GetValue(_health, 2));
      Assert.Equal(150, _manager.GetValue(_health, 9));
      Assert.Equal(7, _manager.GetValue(attack, 3));
      // Without an entry for the statistic.
      _config.StatValues.Clear();
      Assert.Equal(0, _manager.GetValue(_health, 2));
    }

    [Fact]
    public void AddLevelClampsIgnoresNonPositiveAndRepublishesBeforeOnLevelUp()
    {
      StartObject();
      var events = new List<string>();
      _health.OnValueUpdate += value => events.Add($"update {value}");
      _manager.OnLevelUp += () => events.Add($"level {_manager.CurrentLevel}");

      _manager.AddLevel(0);
      _manager.AddLevel(-1);
      Assert.Empty(events);
      _manager.AddLevel();
      Assert.Equal(120, _health.Value);
      Assert.False(_manager.HasMaximumLevel());
      // From level 2, adding 9 stops at the maximum of 4 and raises one update and one level
      // event, not one per level skipped.
      _manager.AddLevel(9);

      Assert.Equal(new[] { "update 120", "level 2", "update 150", "level 4" }, events);
      Assert.True(_manager.HasMaximumLevel());
    }

    [Fact]
    public void DestroyDetachesTheStatistics()
    {
      StartObject();
      _manager.AddLevel();

      Engine.SendMessage(_gameObject, "OnDestroy");

      // Although the object reached level 2 before being destroyed, health reads its base value of
      // 100 again.
      Assert.Equal(100, _health.Value);
    }

    [Fact]
    public void SceneInstallerBuildsOneManagerWithTheConfig()
    {
      var diContainer = new DiContainer();
      var sceneContainer = new ElementContainer();
      diContainer.BindInstance<ISceneContainer>(sceneContainer);
      var config = ScriptableObject.CreateInstance<LevelingSceneConfigSO>();

      Engine.InstallScene(diContainer, config);

      var manager = sceneContainer.GetElement<ILevelingSceneManager>(isRequired: true);
      // Assert.Same checks reference identity, so the manager added to the scene container must be
      // the very object that Zenject resolves.
      Assert.Same(manager, diContainer.Resolve<ILevelingSceneManager>());
      Assert.Same(config, manager.Config);
    }
  }
}
