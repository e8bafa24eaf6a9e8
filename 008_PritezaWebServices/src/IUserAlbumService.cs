/*
 * Declares the WCF contract for reading user albums and shared projects. Albums are looked up by
 * email, projects are fetched by customer with a count or a keyword, and a shared element can be
 * checked against a password.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Priteza.Web.Services.Model;

namespace Priteza.Web.Services
{
    [ServiceContract]
    public interface IUserAlbumService
    {
        [OperationContract]
        AlbumInfo GetAlbumInfo(string email, int albumId);

        [OperationContract]
        AlbumInfo[] GetAlbumsInfos(string email);

        [OperationContract]
        List<ProjectInfo> GetPriteZaProjects(CustomerInformation customer, int countProjects);

        [OperationContract]
        List<ProjectInfo> GetPriteZaProjectsByKeyWord(CustomerInformation customer, string keyword);

        [OperationContract]
        bool IsValidPasswordForSharedElement(int sharedElementID, string password);
    }
}
