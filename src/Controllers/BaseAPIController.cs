using Microsoft.AspNetCore.Mvc;
using Product.API;

namespace Services.Controllers
{
    /// <summary>
    /// Base of the API's controllers: routes under api/[controller] and the reply envelope.
    /// </summary>
    [ApiController]
    [Route("api/[controller]")]
    public abstract class BaseAPIController : ControllerBase
    {
        protected IActionResult ResultSuccess(object? data)
        {
            return Ok(new ResultModelApi<object> { Success = true, Data = data });
        }

        protected IActionResult GetSuccess()
        {
            return Ok(new ResultModelApi<object> { Success = true });
        }

        protected IActionResult ResultError(string message, int statusCode)
        {
            return StatusCode(statusCode, new ResultModelApi<object> { Success = false, Message = message });
        }
    }
}
