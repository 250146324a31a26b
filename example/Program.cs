// Plays the engine's part: creates the assets and components, fills their serialized fields as a
// loaded asset would, sends the engine's Start and OnDestroy, and runs the scene installer.
using System;
using System.Collections.Generic;
using System.Reflection;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Statistics.Data;
using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Leveling.Data;
using ElleLia.VF.Leveling.Logic;
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Leveling.Example
{
  /// <summary>
  /// Static helpers that do the engine's work of filling serialized fields, sending messages and
  /// building objects; Main and the tests build every object through them.
  /// </summary>
  public static class Engine
  {
    /// <summary>
    /// Sets a field by reflection, as deserialization would. With these flags, GetField finds only
    /// non-public instance fields visible on the runtime type, so a private field of a base class
    /// is not found. A wrong name makes GetField return null, and SetValue then throws
    /// NullReferenceException.
    /// </summary>
    public static void SetField(object p_target, string p_name, object p_value)
      => p_target.GetType().GetField(p_name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(p_target, p_value);

    public static void SendMessage(GameObject p_gameObject, string p_message)
    {
      // Each MonoBehaviour is visited in the order it was added. A parameterless non-public method
      // of that name is invoked if present; a component without one is skipped by the
      // null-conditional call, and public methods are not found with these flags.
      foreach (MonoBehaviour behaviour in p_gameObject.GetComponents<MonoBehaviour>())
        behaviour.GetType().GetMethod(p_message, BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(behaviour, null);
    }

    /// <summary>
    /// IDs are assigned 1, 2, 3 and so on in argument order. For example,
    /// CreateStatisticsConfig(100, 10) gives statistic 1 the value 100 and statistic 2 the value
    /// 10; these are the IDs that Insert and GetStatistic use.
    /// </summary>
    public static StatisticsConfigSO CreateStatisticsConfig(params float[] p_baseValues)
    {
      var statisticsData = new StatisticData[p_baseValues.Length];
      for (int i = 0; i < p_baseValues.Length; i++)
        statisticsData[i] = new StatisticData { StatisticID = new UlongID((ulong)i + 1), Value = p_baseValues[i] };
      var config = ScriptableObject.CreateInstance<StatisticsConfigSO>();
      SetField(config, "_statisticsData", statisticsData);
      return config;
    }

    public static LevelingObjectConfigSO CreateLevelingConfig(int p_startingLevel, int p_maxLevel)
    {
      var config = ScriptableObject.CreateInstance<LevelingObjectConfigSO>();
      SetField(config, "_startingLevel", p_startingLevel);
      SetField(config, "_maxLevel", p_maxLevel);
      // The stat values start as an empty list; Main and the tests fill it through Insert.
      SetField(config, "_statValues", new List<LevelingObjectConfigSO.StatisticValues>());
      return config;
    }

    /// <summary>
    /// Builds the object as a loaded prefab and starts it, so its installers and the container's
    /// initialization run.
    /// </summary>
    public static GameObject CreateObject(StatisticsConfigSO p_statisticsConfig, LevelingObjectConfigSO p_levelingConfig)
    {
      var gameObject = new GameObject();
      gameObject.AddComponent<ObjectInstaller>();
      // The statistics installer is added before the leveling one, so ObjectInstaller.Start runs
      // its Install first and the statistics manager is already in the shared container when the
      // leveling installer installs.
      SetField(gameObject.AddComponent<StatisticsObjectInstaller>(), "_config", p_statisticsConfig);
      SetField(gameObject.AddComponent<LevelingObjectInstaller>(), "_config", p_levelingConfig);
      // ObjectInstaller is first in the list, so its Start gives each installer the shared
      // container, runs Install and then initializes the elements. Each installer's Container
      // property is therefore null until this call.
      SendMessage(gameObject, "Start");
      return gameObject;
    }

    public static void InstallScene(DiContainer p_container, LevelingSceneConfigSO p_config)
    {
      // The installer is created and given its config as a loaded asset would be, then handed to
      // the DI container to install. ISceneContainer must already be bound, as Main and the test
      // do.
      var installer = ScriptableObject.CreateInstance<LevelingSceneInstaller>();
      SetField(installer, "_config", p_config);
      p_container.Install(installer);
    }
  }

  public static class Program
  {
    public static void Main()
    {
      var levelingConfig = Engine.CreateLevelingConfig(1, 4);
      // Statistic 1 gets the row 120, 150 and statistic 2 gets 12, 14, 17. The tests show that
      // level 1 reads the initial value, which install replaces with the base value, that level 2
      // reads the first row value, and that levels past the row read its last value.
      levelingConfig.Insert(new UlongID(1), 0, new[] { 120f, 150f });
      levelingConfig.Insert(new UlongID(2), 0, new[] { 12f, 14f, 17f });
      GameObject hero = Engine.CreateObject(Engine.CreateStatisticsConfig(100, 10), levelingConfig);

      IObjectContainer container = hero.GetComponent<LevelingObjectInstaller>().Container;
      var manager = container.GetElement<ILevelingObjectManager>(isRequired: true);
      var statistics = container.GetElement<IStatisticsObjectManager>(isRequired: true);
      IStatistic health = statistics.GetStatistic(1, isRequired: true);
      IStatistic attack = statistics.GetStatistic(2, isRequired: true);

      Action print = () => Console.WriteLine(
        $"level {manager.CurrentLevel}: health {health.Value}, attack {attack.Value}, maximum {manager.HasMaximumLevel()}");
      print();
      manager.OnLevelUp += print;
      // A count of zero changes nothing and prints nothing, as the tests check for zero and
      // negative counts.
      manager.AddLevel(0);
      // Starting at level 1 with a maximum of 4, the first three steps print health 120, 150, 150
      // and attack 12, 14, 17. The fourth step cannot go past the maximum.
      for (int i = 0; i < 4; i++)
        manager.AddLevel();

      // OnDestroy makes ObjectInstaller dispose the container's elements. The tests expect health
      // to read its base value of 100 again afterwards.
      Engine.SendMessage(hero, "OnDestroy");
      Console.WriteLine($"destroyed: health {health.Value}, attack {attack.Value}");

      var diContainer = new DiContainer();
      var sceneContainer = new ElementContainer();
      diContainer.BindInstance<ISceneContainer>(sceneContainer);
      var sceneConfig = ScriptableObject.CreateInstance<LevelingSceneConfigSO>();
      Engine.InstallScene(diContainer, sceneConfig);
      // With isRequired false, a missing manager gives null instead of an exception, and the first
      // printed check reports that.
      var sceneManager = sceneContainer.GetElement<ILevelingSceneManager>(isRequired: false);
      // Comparing with the instance Zenject resolves shows whether the scene container and the DI
      // binding hold one shared object.
      Console.WriteLine($"scene manager built at install: {sceneManager != null}, "
        + $"single: {ReferenceEquals(sceneManager, diContainer.Resolve<ILevelingSceneManager>())}, "
        + $"holds the config: {ReferenceEquals(sceneManager.Config, sceneConfig)}");
    }
  }
}
