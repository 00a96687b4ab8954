/*
 * Records a failure reason for the interpreters that derive from it. In agent mode it only logs a
 * warning; otherwise it looks up the failure reason record by the enum's name and adds it to the
 * model's FailureReasons.
 */
using Integration.Services.Api.FailureReasons;
using DordaTix.Data_Model.Repository;
using TM1;
using RalroRex.Cache;
using RalroRex.Common;

namespace DordaTix.Interpreters.Api
{
  public abstract class BaseInterpreter
  {
    private readonly IQDLogger _logger;
    private readonly bool _agent;
    private readonly FailureReasonsRepository _failureReasonsRepository;

    public BaseInterpreter(IQDLogger logger, bool agent)
    {
      _failureReasonsRepository = new FailureReasonsRepository();
      _logger = logger;
      _agent = agent;
    }

    public void LogFailureReasonWarning(Failures failureReason, Model model)
    {
      if (_agent)
      {
        _logger.Warn($"Model generation porcess has logged the following failure: {failureReason}");
        return;
      }

      // The enum name is both the cache key and the repository lookup name, and the lookup is
      // passed as a delegate.
      model.FailureReasons.Add(CacheExtensions.GetFromCache(failureReason.ToString(), () => _failureReasonsRepository.GetFailureReasonByName(failureReason.ToString())));
    }
  }
}
