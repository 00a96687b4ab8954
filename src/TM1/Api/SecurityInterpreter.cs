/*
 * Builds security users and groups in the model from cellset queries, then links users to groups.
 * Load runs only when "QSON" is set and works in a fixed order: users with display names, then
 * groups, then read-only flags on users, then memberships. Later steps look users and groups up in
 * the model by name, so they find only what earlier steps added. Element counts of the }Clients
 * and }Groups dimensions size the batched queries, and any exception ends the whole load and is
 * logged with a failure reason.
 */
using System;
using System.Linq;
using Integration.Services.Api;
using Integration.Services.Api.Cellset;
using Integration.Services.Api.FailureReasons;
using Integration.Services.Api.MDXViews;
using Integration.Services.Api.Members;
using Integration.Services.Clients;
using Integration.Services.Clients.Cellsets;
using Integration.Services.Clients.v1.Files;
using Integration.Services.Helpers;
using DordaTix.Interpreters.Api;
using Fenletia.Connections;
using RalroRex.Common;

namespace TM1.Api
{
    public class SecurityInterpreter : BaseInterpreter
    {
        private readonly Model _model;

        private readonly IQDLogger _logger;

        private readonly string[] _settings;
        
        private readonly int _paBatchSize;
        
        private readonly Connection _connection;

        public SecurityInterpreter(Connection connection, Model model, IQDLogger logger, string[] settings, int paBatchSize, bool agent) : base(logger, agent)
        {
            _connection = connection;
            _model = model;
            _logger = logger;
            _settings = settings;
            _paBatchSize = paBatchSize;
        }

        public void Load(AuthenticationDetails details)
        {
            try
            {
                if (!_settings.Contains("QSON")) return;
                
                var client = new MDXClient(details);

                // Both counts come from $count requests and are parsed with int.Parse, so
                // non-numeric content ends the load through the catch.
                var groupCount = new FileClient(details).Get("Dimensions('}Groups')/Hierarchies('}Groups')/Elements/$count").Content;

                var clientCount = new FileClient(details).Get("Dimensions('}Clients')/Hierarchies('}Clients')/Elements/$count").Content;

                var userPaging = new CellsetQuery().ExecuteBatchView(
                    new MDXView { MDX = Queries.USER_DISPLAY_NAME_BATCH }, client, int.Parse(clientCount), _paBatchSize);

                foreach (var cellset in userPaging)
                {
                    var helper = new CellsetHelper(cellset);

                    if (!helper.Any()) continue;

                    do
                    {
                        // A missing row member ends the current cellset only.
                        if (helper.CurrentRow.First() == null)
                        {
                            break;
                        }
                        var name = helper.CurrentRow.First().Name;

                        // An empty display name falls back to the user name. For example, user
                        // "jdoe" with an empty cell gets DisplayName "jdoe".
                        var displayName = helper != null && helper.Current != null ? helper.Current.Value.ToString() : "";

                        var user = new SecurityUser(_model)
                        {
                            Name = name,
                            DisplayName = string.IsNullOrEmpty(displayName) ? name : displayName
                        };

                        _model.AddObject(user, false);

                    } while (helper.MoveNext());
                }

                _logger.Info($"User count {_model.Users.Count}");

                // Read-only flags come from one unbatched query, read before the group loop
                // starts.
                var readOnlyCellset = new CellsetQuery().ExecuteView(new MDXView{MDX = Queries.READ_ONLY_USERS}, client);
                var readOnly = new CellsetHelper(readOnlyCellset);

                var groupPaging = new CellsetQuery().ExecuteBatchView(
                    new MDXView {MDX = Queries.GROUP_DISPLAY_NAME_BATCH}, client, int.Parse(groupCount), _paBatchSize);

                foreach (var cellset in groupPaging)
                {
                    var helper = new CellsetHelper(cellset);

                    if (helper.Any())
                    {
                        do
                        {
                            if (helper.CurrentRow.First() == null)
                            {
                                break;
                            }
                            var name = helper.CurrentRow.First().Name;

                            // A null or empty cell gives a group whose DisplayName equals its
                            // Name.
                            var displayName = (string) helper.Current.Value;

                            var group = new SecurityGroup(_model)
                            {
                                Name = name,
                                DisplayName = string.IsNullOrEmpty(displayName) ? name : displayName
                            };

                            _model.AddObject(group, false);

                        } while (helper.MoveNext());
                    }

                    // This read-only pass sits inside the group loop. Users are matched by row
                    // name, and rows naming unknown users are skipped.
                    if (readOnly.Any()) do
                    {
                        if (readOnly.CurrentRow.First() == null)
                        {
                            break;
                        }
                        var user = _model.Users.FirstOrDefault(x => x.Name == readOnly.CurrentRow.First().Name);

                        if (user != null)
                        {
                            user.ReadOnlyUser = (string) readOnly.Current.Value;
                        }

                    } while (readOnly.MoveNext());
                }

                _logger.Info($"Group count {_model.SecurityGroups.Count}");

                // Counts each visited cell, including one that ends a cellset early, on top of a
                // start of 1. Two cellsets of three cells each report 7.
                var count = 1;

                // Membership batches are sized by the group count.
                var cellsets = new CellsetQuery().ExecuteBatchView(
                    new MDXView { MDX = Queries.USER_GROUPS_BATCH }, client, int.Parse(groupCount), _paBatchSize);

                foreach (var cellset in cellsets)
                {
                    var groupHelper = new CellsetHelper(cellset);

                    if (!groupHelper.Any())
                    {
                        // An empty membership cellset is skipped and the later batches still run.
                        continue;
                    }

                    do
                    {
                        count ++;
                        if (groupHelper.CurrentRow.First() == null || groupHelper.CurrentColumn.First() == null)
                        {
                            break;
                        }
                        
                        var group = _model.SecurityGroups.FirstOrDefault(x => x.Name == groupHelper.CurrentRow.First().Name);
                        var user = _model.Users.FirstOrDefault(x => x.Name == groupHelper.CurrentColumn.First().Name);

                        // Only a non-empty cell marks membership. Unknown groups or users are
                        // skipped without a log.
                        if (group != null && user != null && !string.IsNullOrEmpty((string)groupHelper.Current.Value))
                        {
                            group.AddSecurityUser(user);
                            _logger.Info("Added user " + user.Name + " to group " + group.Name);
                        }

                    } while (groupHelper.MoveNext());
                }

                _logger.Info($"Cells iterated through: {count}");
                _logger.Info("Processed user and group information");
            }
            catch (Exception e)
            {
                // Any failure is logged at info level with a failure reason, and the users and
                // groups added before it remain in the model.
                _logger.Info("API User doesn't have access to this information: " + e);
                LogFailureReasonWarning(Failures.TM1_USERGROUP_REFRESH_FAILED, _model);
            }
        }
    }
}
