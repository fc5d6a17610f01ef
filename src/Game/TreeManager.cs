using System;

namespace Game
{
    /// <summary>
    /// Holds the loaded family tree and the cat configs; the current cat's config is the one whose
    /// Id is the cat's ConfigId.
    /// </summary>
    public sealed class TreeManager
    {
        private readonly CatConfig[] _catConfigs;
        private TreeSaveData _saveData = new();

        public TreeManager(CatConfig[] catConfigs)
        {
            _catConfigs = catConfigs;
        }

        public CatNode CurrentCat => GetCat(_saveData.CurrentCatId);

        public CatConfig CurrentCatConfig => Array.Find(_catConfigs, config => config.Id == CurrentCat?.ConfigId);

        public void Load(TreeSaveData saveData)
        {
            _saveData = saveData;
        }

        /// <summary>
        /// Null for a null or unknown id.
        /// </summary>
        public CatNode GetCat(int? id)
        {
            return _saveData.Cats.Find(cat => cat.Id == id);
        }
    }
}
