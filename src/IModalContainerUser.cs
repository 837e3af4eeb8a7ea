public interface IModalContainerUser
{
    /// <summary>
    /// Simple grabber method to get the 
    /// builder assigned to the modal container
    /// </summary>
    ModalDrawerBuilder GetModalBuilder();
}
