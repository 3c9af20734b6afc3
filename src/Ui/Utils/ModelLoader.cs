/*
 * Loads one character prefab at a time from Resources into a holder. Each subclass supplies the
 * folder, and LoadModel appends the model name to it. It destroys the previous instance first,
 * then keeps the new instance and its Animator so PlayAnimation can drive it.
 */
using UnityEngine;

namespace Ui.Utils
{
    public abstract class ModelLoader
    {
        private                  GameObject _loadedObject;
        private                  Animator   _animator;

        protected abstract string GetBaseDirectory();

        public GameObject LoadModel(string modelName, Transform holder)
        {
            ClearModel();

            var modelPath = GetBaseDirectory() + modelName;
            var modelPrefab = Resources.Load(modelPath, typeof( GameObject )) as GameObject;

            if (modelPrefab != null)
            {
                var model = Object.Instantiate( modelPrefab );
                _loadedObject = model;
                _animator = _loadedObject.GetComponent<Animator>();
                PlaceModelIntoHolder( model, holder );
            }
            else
            {
                // A missing prefab is only logged, and no instance is created.
                Assets.Scripts.Utils.Log.DLog.WarningFormat( "Model \"{0}\" not found", modelPath );
            }
            
            return _loadedObject;
        }

        public void PlayAnimation(string animationName)
        {
            if (_animator != null)
            {
                _animator.Play(animationName);
            }
        }

        public void ClearModel()
        {
            if (_loadedObject == null)
            {
                return;
            }

            // Destroy takes effect at the end of the frame. Clearing the animator makes
            // PlayAnimation do nothing until another model loads.
            Object.Destroy( _loadedObject );
            _animator = null;
        }

        private void PlaceModelIntoHolder( GameObject model, Transform holder )
        {
            if ( model != null )
            {
                // SetParent with false keeps the prefab's local position, rotation and scale, now
                // relative to the holder.
                model.transform.SetParent( holder, false );
            }
        }
    }
}
