namespace Driver.Core
{
    public interface IAssociationService
    {
        /// <summary>
        /// Answers for one device ID whether an association is active.
        /// </summary>
        bool HasActiveAssociation(string deviceId);

        string GetOrganizationId();
    }
}
