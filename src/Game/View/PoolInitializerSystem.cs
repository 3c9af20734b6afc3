/*
 * Prewarms view pools at startup. For every deck entity, it loads each deck unit's prefab from the
 * character and projectile resource folders. It also loads every prefab in the attack effects
 * folder. Each asset found gets a pool keyed by its resource path, with two inactive clones pushed
 * into it. Each clone also gets its own game entity that holds it as a View.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Repository;
using Entitas;
using Game.Unit;
using UnityEngine;
using Utils;

namespace Game.View
{
    public class PoolInitializerSystem : IInitializeSystem
    {
        /// <summary>
        /// Number of clones pushed into the pool for each asset found.
        /// </summary>
        private const int AmountOfPoolObjects = 2;
        private readonly IPoolRepository<GameObject> _poolRepository;
        private readonly IGroup<GameEntity> _group;
        private readonly Contexts _contexts;
        /// <summary>
        /// Folder prefixes tried for each unit code; a unit's prefab may exist in either folder, in
        /// both or in neither.
        /// </summary>
        private readonly List<string> _unitPaths = new List<string>
        {
            "Characters/",
            "Projectiles/",
        };
        private const string EffectsPath = "AttackEffects";

        public PoolInitializerSystem(Contexts contexts, IPoolRepository<GameObject> poolRepository)
        {
            _contexts = contexts;
            _group = contexts.game.GetGroup(GameMatcher.Deck);
            _poolRepository = poolRepository;
        }

        public void Initialize()
        {
            InitializeDeckUnitPool();
            InitializeEffectsPool();
        }

        private void InitializeEffectsPool()
        {
            // Loads every prefab under the effects folder; pool keys are the folder name joined
            // to the asset name with a path separator.
            var resources = Resources.LoadAll<GameObject>(EffectsPath);

            var assetContainers = resources
                .Select((asset) => new AssetContainer(EffectsPath + "/" + asset.name, asset));

            AddGameObjectsToPool(assetContainers);
        }

        private void InitializeDeckUnitPool()
        {
            foreach (var deckEntity in _group.GetEntities())
            {
                // A unit code appearing in several decks, or twice in one, prewarms its path
                // again, pushing two more clones into the pool returned for that path.
                foreach (var unit in deckEntity.deck.UnitProviderStrategy.GetDeckUnits())
                {
                    var unitAssets = _unitPaths
                        .Select(prefix =>
                        {
                            var path = prefix + unit.GetCode();
                            var asset = Resources.Load<GameObject>(path);
                            // Missing assets become null and are dropped by the Where, so a unit
                            // without a projectile prefab adds no projectile pool.
                            return asset != null
                                ? new AssetContainer(path, asset)
                                : null;
                        })
                        .Where(p => p != null);

                    // The Select is lazy, so the resources are only loaded while
                    // AddGameObjectsToPool iterates it.
                    AddGameObjectsToPool(unitAssets);
                }
            }
        }

        private void AddGameObjectsToPool(IEnumerable<AssetContainer> containers)
        {
            foreach (var container in containers)
            {
                // The factory instantiates by path, while the prewarmed objects below are cloned
                // from the asset already loaded.
                var pool = _poolRepository.GetPool(container.Path, () => Utils.Assets.Instantiate<GameObject>(container.Path));

                for (int i = 0; i < AmountOfPoolObjects; i++)
                {
                    var instance = GameObject.Instantiate(container.Asset);
                    // Applies the same transform reset as AddViewSystem, then deactivates the
                    // object so it stays hidden while pooled.
                    instance.transform.eulerAngles = Vector3.zero;
                    instance.transform.localScale = Vector3.one;
                    instance.transform.localPosition = Vector3.zero;
                    instance.SetActive(false);
                    pool.Push(instance);

                    // Adding View here fires the collectors that react to View, such as those
                    // attaching Unity components, for each pooled clone as well.
                    var gameEntity = _contexts.game.CreateEntity();

                    gameEntity.AddView(instance);
                }
            }
        }
    }

    /// <summary>
    /// Pairs a loaded prefab with the resource path used as its pool key.
    /// </summary>
    public class AssetContainer
    {
        public readonly string Path;
        public readonly GameObject Asset;

        public AssetContainer(string path, GameObject asset)
        {
            Path = path;
            Asset = asset;
        }
    }
}
