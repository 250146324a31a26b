/*
 * Zenject installer asset that binds the scene leveling manager as one eagerly created instance
 * and passes the serialized scene config to its constructor.
 */
using ElleLia.VF.Leveling.Data;
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Leveling.Logic
{
  [System.Serializable]
  [CreateAssetMenu(menuName = "Installers/Leveling/Leveling Scene Installer")]
  public class LevelingSceneInstaller : ScriptableObjectInstaller
  {
    [SerializeField] private LevelingSceneConfigSO _config;

    public override void InstallBindings()
    {
      Container.Bind<ILevelingSceneManager>().To<LevelingSceneManager>().AsSingle().WithArguments(_config).NonLazy();
    }
  }
}
