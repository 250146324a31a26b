// Stand-in for the ElleLia core package: containers, logic managers, object installers and
// statistics, written from what this package calls.
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Statistics.Data;
using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
  public interface IContainer
  {
    void AddElement(object p_element);
    T GetElement<T>(bool isRequired);
  }

  public interface IObjectContainer : IContainer { }

  public interface ISceneContainer : IContainer { }

  public class ElementContainer : IObjectContainer, ISceneContainer
  {
    private readonly List<object> _elements = new List<object>();

    public void AddElement(object p_element) => _elements.Add(p_element);

    public T GetElement<T>(bool isRequired)
    {
      T element = _elements.OfType<T>().FirstOrDefault();
      if (element == null && isRequired)
        throw new InvalidOperationException($"No {typeof(T).Name} in the container.");
      return element;
    }

    public void InitializeElements()
    {
      foreach (IInitializeElement element in _elements.OfType<IInitializeElement>().ToList())
        element.InitializeElement();
    }

    public void DisposeElements()
    {
      foreach (IDisposeElement element in _elements.OfType<IDisposeElement>().ToList())
        element.DisposeElement();
    }
  }

  public class ReferenceID
  {
    public string HexId { get; set; }
  }

  public readonly record struct UlongID(ulong Value)
  {
    public UlongID(ReferenceID p_reference) : this(Convert.ToUInt64(p_reference.HexId, 16)) { }

    public uint GetUintID() => (uint)Value;
  }
}

namespace ElleLia.Helpers
{
  public static class HexExtensions
  {
    public static string ToHex(this UlongID p_id) => p_id.Value.ToString("X16");
  }
}

namespace ElleLia.Core.Architecture.Logic
{
  public interface ILogicManager<TContainer> { }

  public interface IInitializeElement
  {
    void InitializeElement();
  }

  public interface IDisposeElement
  {
    void DisposeElement();
  }

  public abstract class LogicManager<TContainer> : ILogicManager<TContainer> where TContainer : IContainer
  {
    protected TContainer Container { get; }

    protected LogicManager(TContainer p_container)
    {
      Container = p_container;
      Container.AddElement(this);
    }
  }

  public abstract class ObjectContainerInstaller : MonoBehaviour
  {
    public IObjectContainer Container { get; internal set; }

    public abstract void Install();
  }

  public class ObjectInstaller : MonoBehaviour
  {
    private readonly ElementContainer _container = new ElementContainer();

    private void Start()
    {
      foreach (ObjectContainerInstaller installer in gameObject.GetComponents<ObjectContainerInstaller>())
      {
        installer.Container = _container;
        installer.Install();
      }
      _container.InitializeElements();
    }

    private void OnDestroy() => _container.DisposeElements();
  }
}

namespace ElleLia.Core.Statistics.Data
{
  public class StatisticData
  {
    public UlongID StatisticID;
    public float Value;

    public uint ElementID => StatisticID.GetUintID();
  }

  public class StatisticsConfigSO : ScriptableObject
  {
    [SerializeField] private StatisticData[] _statisticsData;

    public StatisticData[] StatisticsData => _statisticsData;
  }

  public class InspectorStatisticReference
  {
    public ReferenceID ReferenceID { get; } = new ReferenceID();
  }
}

namespace ElleLia.Core.Statistics.Logic
{
  public interface IStatistic
  {
    StatisticData Definition { get; }
    float Value { get; }

    event Func<IStatistic, float> OnGetValue;
    event Action<float> OnValueUpdate;

    void PublishValueUpdate();
  }

  public class Statistic : IStatistic
  {
    public StatisticData Definition { get; }

    public float Value => OnGetValue != null ? OnGetValue(this) : Definition.Value;

    public event Func<IStatistic, float> OnGetValue;
    public event Action<float> OnValueUpdate;

    public Statistic(StatisticData p_definition)
    {
      Definition = p_definition;
    }

    public void PublishValueUpdate() => OnValueUpdate?.Invoke(Value);
  }

  public interface IStatisticsObjectManager
  {
    IStatistic GetStatistic(uint p_elementID, bool isRequired);
  }

  public class StatisticsObjectManager : LogicManager<IObjectContainer>, IStatisticsObjectManager
  {
    private readonly List<IStatistic> _statistics;

    public StatisticsObjectManager(IObjectContainer p_container, StatisticsConfigSO p_config) : base(p_container)
    {
      _statistics = p_config.StatisticsData.Select(data => (IStatistic)new Statistic(data)).ToList();
    }

    public IStatistic GetStatistic(uint p_elementID, bool isRequired)
    {
      IStatistic statistic = _statistics.Find(candidate => candidate.Definition.ElementID == p_elementID);
      if (statistic == null && isRequired)
        throw new InvalidOperationException($"No statistic {p_elementID}.");
      return statistic;
    }
  }

  public class StatisticsObjectInstaller : ObjectContainerInstaller
  {
    [SerializeField] private StatisticsConfigSO _config;

    public StatisticsConfigSO Config => _config;

    public override void Install() => new StatisticsObjectManager(Container, _config);
  }
}
