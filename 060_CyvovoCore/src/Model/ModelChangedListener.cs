namespace Cyvovo.Core.Model
{
    /// <summary>
    /// Listens to the objects added to, removed from and updated in a model; a derived listener
    /// says what to do with each change.
    /// </summary>
    public abstract class ModelChangedListener
    {
        /// <summary>Initializes a new instance of the <see cref="ModelChangedListener"/> class.</summary>
        /// <param name="model">The model to listen to.</param>
        protected ModelChangedListener(ObjectModel model)
        {
            Model = model;
            model.ObjectsAdded += ObjectsAdded;
            model.ObjectsRemoved += ObjectsRemoved;
            model.ObjectsUpdated += ObjectsUpdated;
        }

        /// <summary>Gets the model listened to.</summary>
        public ObjectModel Model { get; private set; }

        /// <summary>Called when objects were added to the model.</summary>
        protected abstract void ObjectsAdded(object sender, ObjectModelEventArgs e);

        /// <summary>Called when objects were removed from the model.</summary>
        protected abstract void ObjectsRemoved(object sender, ObjectModelEventArgs e);

        /// <summary>Called when objects of the model were updated.</summary>
        protected abstract void ObjectsUpdated(object sender, ObjectModelEventArgs e);
    }
}
