using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Collections;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// A set of models opened together (a binder), one of them the active model. Adding a model
    /// to <see cref="Models"/> or taking one out is reported, so the data manager can hold the
    /// models of the current set.
    /// </summary>
    public class ModelSet
    {
        private IModel m_ActiveModel;

        /// <summary>Occurs when another model became the active one.</summary>
        public event EventHandler<ModelSetEventArgs> ActiveModelChanged;

        /// <summary>Occurs when a model was added to the set.</summary>
        public event EventHandler<ModelSetEventArgs> ModelAdded;

        /// <summary>Occurs when a model was taken out of the set.</summary>
        public event EventHandler<ModelSetEventArgs> ModelRemoved;

        /// <summary>Initializes a new, empty instance of the <see cref="ModelSet"/> class.</summary>
        public ModelSet()
        {
            Models = new ObservableCollection<IModel>();
            Models.Changing += Models_Changing;
            Models.Changed += Models_Changed;
        }

        /// <summary>Gets the models of the set.</summary>
        public ObservableCollection<IModel> Models { get; private set; }

        /// <summary>Gets or sets whether the set has changes that are not saved.</summary>
        public bool Modified { get; set; }

        /// <summary>Gets or sets the active model; null when no model is active.</summary>
        public IModel ActiveModel
        {
            get { return m_ActiveModel; }
            set
            {
                if (ReferenceEquals(value, m_ActiveModel))
                    return;

                m_ActiveModel = value;
                OnEvent(ActiveModelChanged, value);
            }
        }

        /// <summary>Finds the models of a type (or derived from it).</summary>
        /// <param name="modelType">The model type.</param>
        public IEnumerable<IModel> FindModelsByType(Type modelType)
        {
            return Models.Where(model => modelType.IsInstanceOfType(model)).ToList();
        }

        /// <summary>Finds the model with an id; null when the set holds none.</summary>
        /// <param name="id">The model id.</param>
        public IModel FindModel(Guid id)
        {
            return Models.FirstOrDefault(model => model.ModelId == id);
        }

        /// <summary>Takes a model out of the set and disposes it.</summary>
        /// <param name="model">The model.</param>
        public void Destroy(IModel model)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            Models.Remove(model);
            model.Dispose();
        }

        /// <summary>Takes every model out of the set and disposes it.</summary>
        public void Dispose()
        {
            List<IModel> models = Models.ToList();
            Models.Clear();
            foreach (IModel model in models)
                model.Dispose();
        }

        private void Models_Changing(object sender, ObservableCollectionEventArgs<IModel> e)
        {
            // The models are reported before the clear, while they can still be enumerated.
            if (e.ChangeType == CollectionChangeType.Clear)
            {
                foreach (IModel model in Models.ToList())
                    ModelTakenOut(model);
            }
        }

        private void Models_Changed(object sender, ObservableCollectionEventArgs<IModel> e)
        {
            switch (e.ChangeType)
            {
                case CollectionChangeType.Add:
                    OnEvent(ModelAdded, e.ChangedItem);
                    break;
                case CollectionChangeType.Remove:
                    ModelTakenOut(e.ChangedItem);
                    break;
                case CollectionChangeType.Replace:
                    ModelTakenOut(e.ChangedItem);
                    OnEvent(ModelAdded, e.ReplacedWith);
                    break;
            }
        }

        private void ModelTakenOut(IModel model)
        {
            if (ReferenceEquals(model, m_ActiveModel))
                ActiveModel = null;
            OnEvent(ModelRemoved, model);
        }

        private void OnEvent(EventHandler<ModelSetEventArgs> handler, IModel model)
        {
            if (handler != null)
                handler(this, new ModelSetEventArgs(model));
        }
    }
}
