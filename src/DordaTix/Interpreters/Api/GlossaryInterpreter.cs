/*
 * Reads documentation entries with a fixed MDX query and adds one document per row code to the
 * model, but only when the settings contain "QSON". The cellset is walked one cell at a time: the
 * row member name groups cells into documents, and the column member name picks the field to fill.
 * Any exception is logged and recorded as a documentation failure instead of being thrown, so a
 * failed load does not stop the caller.
 */
using Integration.Services.Api;
using Integration.Services.Api.FailureReasons;
using Integration.Services.Api.MDXViews;
using Integration.Services.Api.Members;
using Integration.Services.Clients;
using Integration.Services.Clients.Cellsets;
using Integration.Services.Helpers;
using Fenletia.Connections;
using System;
using System.Collections.Generic;
using System.Linq;
using TM1;
using RalroRex;
using RalroRex.Common;
using Document = TM1.Document;

namespace DordaTix.Interpreters.Api
{
  public class GlossaryInterpreter : BaseInterpreter
  {
    private readonly Model _model;
    private readonly string[] _settings;
    private readonly IQDLogger _logger;
    private readonly Connection _connection;

    public GlossaryInterpreter(Connection connection, Model model, IQDLogger logger, string[] settings, bool agent) : base(logger, agent)
    {
      _connection = connection;
      _model = model;
      _settings = settings;
      _logger = logger;
    }

    public void Load(AuthenticationDetails details)
    {
      try
      {
        if (!_settings.Contains("QSON")) return;

        var client = new MDXClient(details);
        var view = new MDXView { MDX = Queries.DOCUMENTATION };
        var cellset = new CellsetQuery().ExecuteView(view, client);
        var cellsetHelper = new CellsetHelper(cellset);
        if (!cellsetHelper.Any()) return;

        var documents = new Dictionary<string, Document>();

        while (true)
        {
          // The walk stops at a cell that has no row or column member, or when MoveNext reports no
          // more cells. In both cases the documents gathered so far are still added.
          if (!cellsetHelper.CurrentRow.Any()
            || cellsetHelper.CurrentRow.First() == null || !cellsetHelper.CurrentColumn.Any()
            || cellsetHelper.CurrentColumn.First() == null) break;

          var code = cellsetHelper.CurrentRow.First().Name;
          // Several cells share one row code, so its document is created once and later cells fill
          // in its fields.
          if (!documents.ContainsKey(code)) documents.Add(code, new Document(_model));

          // A cell value that is not a string makes this cast throw, which is handled by the catch
          // below.
          var value = (string)cellsetHelper.Current.Value;
          // Empty or null values, and column names that match no case, leave the field unset.
          if (!string.IsNullOrEmpty(value))
          {
            switch (cellsetHelper.CurrentColumn.First().Name)
            {
              case "#DocumentName":
                documents[code].Name = value;
                break;
              case "#DocumentLink":
                documents[code].URL = value;
                break;
              case "#Desc":
                documents[code].Description = value;
                break;
            }
          }

          if (!cellsetHelper.MoveNext()) break;
        }

        documents.Values.ForEach(x => _model.AddObject(x, false));
      }
      catch (Exception e)
      {
        _logger.Info($"Failed to load gloassary {e}");
        LogFailureReasonWarning(Failures.DOCUMENTATIONFAILED, _model);
      }
    }
  }
}
