using Cysharp.Text;
using Jalrano;
using Jalrano.Models;
using Jalrano.AdminApplication.Json;
using Jalrano.AdminApplication;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json.Nodes;

namespace VelteNo.Host.Controllers;

/// <summary>
/// 后台基类控制器（不需要登录和接口验证）
/// </summary>
[ApiController]
[Route("api/admin/[Controller]")]
public class BaseAdminController : ControllerBase
{

}
