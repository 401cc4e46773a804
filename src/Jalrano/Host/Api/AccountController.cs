/*
 * Handles sign-in and sign-out: Login passes the submitted credentials to IAccountService and
 * returns its token model as Data, and Logout calls the service's Logout and returns
 * ResultValue.Current.
 */
using Jalrano.AdminApplication;
using Jalrano.AdminApplication.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Jalrano.Host.Api;

public class AccountController
    (IAccountService accountService) : VelteNo.Host.Controllers.BaseAdminController
{

    [HttpPost("Login")]
    public async Task<ResultValue> Login(LoginViewModel model)
    {
        ResultValue result = ResultValue.Current;
        // The model's FullName is the value passed as the user name.
        result.Data = await accountService.Login(model.FullName, model.Password);
        return result;
    }


    [HttpGet("Logout")]
    public ResultValue Logout()
    {
        accountService.Logout();
        return ResultValue.Current;
    }
}
