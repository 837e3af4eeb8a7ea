/*
 * Base class for one entry of a modal drawer. Setup records the builder and the setup data, then
 * passes non-null data to the subclass's Populate. Cleanup drops both references again.
 */
using UnityEngine;

public class ModalDrawerOption : MonoBehaviour
{
    public abstract class ModalOptionSetupData
    {
        public abstract ModalDrawerEntryType EntryType { get; }
    }

    public ModalDrawerBuilder Builder { get; private set; }
    public ModalOptionSetupData Data { get; private set; }

    public void Setup(ModalDrawerBuilder builder, ModalOptionSetupData data)
    {
        Builder = builder;
        Data = data;
        // Populate is skipped for null data, so a subclass override always receives an object to
        // cast.
        if (data != null) Populate(data);
    }

    protected virtual void Populate(ModalOptionSetupData data)
    {
    }

    public virtual void Cleanup()
    {
        Builder = null;
        Data = null;
    }
}
