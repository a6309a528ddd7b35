namespace PelteDex.RenraBex.Core.Services
{
    /// <summary>
    /// Interface for processing filters
    /// </summary>
    public interface IFilterProcessor
    {
        /// <summary>
        /// The context is typed as object, so each processor has to cast it to the type it expects.
        /// </summary>
        void Process(object context);
    }
}
