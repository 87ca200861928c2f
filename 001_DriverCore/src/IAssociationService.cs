namespace Driver.Core
{
    public interface IAssociationService
    {
        /// <summary>
        /// Answers for one device ID whether an association is active.
        /// </summary>
        bool HasActiveAssociation(string deviceId);

        string GetOrganizationId();

        /// <summary>
        /// Drops the device's association, after the depot refused the driver's company.
        /// </summary>
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Disassociate();
    }
}
