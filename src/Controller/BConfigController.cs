/*
 * Reads and writes stored settings: GET looks up one value by key and returns it as a JSON object,
 * and POST turns the submitted model into an entity and saves it.
 */
using Jalrano.AdminApplication.BConfig;
using Jalrano.AdminApplication.Json;
using Microsoft.AspNetCore.Mvc;
namespace Jalrano.AdminApplication.Controller;

public class BConfigController(BConfigService configService) : VelteNo.Host.Controllers.BaseAdminController
{
    [HttpGet("{key}")]
    public async Task<ResultValue> Get(string key)
    {
        ResultValue result = ResultValue.Current;
        result.Code = CodeStatus.OK;
        var r = await configService.GetValue(key);
        result.Data = r.ToJObject();
        return result;
    }

    [HttpPost]
    public async Task<ResultValue> Post(BConfig.Model.BConfigModel model)
    {
        ResultValue result = ResultValue.Current;
        var r = await configService.SaveForm(model.ToEntity());
        // A positive save count means success; a count of zero or less reports Error.
        result.Code = r > 0 ? CodeStatus.OK : CodeStatus.Error;
        return result;
    }
}
