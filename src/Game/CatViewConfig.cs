/*
 * Asset holding a default sprite and hit and death effect prefabs. Only the sprite has a property;
 * the two prefabs are serialized fields without accessors.
 */
using UnityEngine;
namespace Game
{
    [CreateAssetMenu(fileName = "CatViewConfig", menuName = "Game/CatViewConfig")]
    public sealed class CatViewConfig : ScriptableObject
    {
        [Header("Visual")]
        [SerializeField] private Sprite _defaultSprite;
        
        [Header("Effects")]
        [SerializeField] private GameObject _hitVfxPrefab;
        [SerializeField] private GameObject _deathVfxPrefab;
        
        public Sprite DefaultSprite => _defaultSprite;
    }
}
