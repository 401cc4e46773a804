using Cysharp.Text;
using Jalrano;
using Jalrano.Models;
using Jalrano.AdminApplication.Json;
using Jalrano.AdminApplication;
using Microsoft.AspNetCore.Authorization;
using System.Text.Json.Nodes;

namespace VelteNo.Host.Controllers;
/// <summary>
/// 后台授权控制器基类（需要登录）
/// </summary>
[Authorize]
public class AutherAdminController : BaseAdminController
{
}
