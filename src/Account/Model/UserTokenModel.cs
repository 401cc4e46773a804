/*
 * Pairs a user's profile with its token view so both travel as one object, with the profile
 * serialized under the JSON name userInfo.
 */
using Jalrano.AdminApplication.Model;
using System.Text.Json.Serialization;

namespace Jalrano.AdminApplication.Account.Model
{
    public class UserTokenModel
    {
        [JsonPropertyName("userInfo")]
        public UserModel UserModel { get; set; }

        public Service.Account.Model.TokenView Token { get; set; }
    }
}
