namespace Sky.WelleRio.WebAPI.Controllers;

using Microsoft.AspNetCore.Mvc;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;

/// <summary>
/// The one entry of the HR notices (Daltedex), which would come from an event bus these machines
/// don't have: the envelope is posted here as JSON.
/// </summary>
[ApiController]
[Route("[controller]")]
public class HRNoticesController : ControllerBase
{
    private readonly HRProfileMessageHandler _handler;
    private readonly IUnitOfWork _unitOfWork;

    public HRNoticesController(HRProfileMessageHandler handler, IUnitOfWork unitOfWork)
    {
        _handler = handler;
        _unitOfWork = unitOfWork;
    }

    /// <summary>
    /// Hands the notice to HRProfileMessageHandler and commits the unit of work when the handling
    /// succeeds; a notice that fails (unknown DetailType, or a faulted sync handler) saves nothing
    /// and its exception comes back through ErrorHandlerMiddleware as the 500 envelope.
    /// </summary>
    [HttpPost]
    public async Task<IActionResult> Post([FromBody] HRProfileMessageBase notice, CancellationToken cancellationToken)
    {
        await _handler.Handle(notice);

        await _unitOfWork.SaveChangesAsync(cancellationToken);
        return Ok();
    }
}
