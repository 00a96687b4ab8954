/*
 * Web API action filter that runs when model binding or validation has failed. It stops the action
 * and answers 400 Bad Request, with the errors reshaped from flat dotted keys into a nested tree.
 * Each ModelState key is walked segment by segment. Every property name creates one dictionary
 * level, and every array index adds one more. The messages are attached at the last segment under
 * Errors.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Web.Http.ModelBinding;

namespace Hyperion.Owin.Web.Validators
{
    public class ModelStateFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            var modelState = actionContext.ModelState;
            // A valid model leaves Response unset, so the action runs normally.
            if (!actionContext.ModelState.IsValid)
            {
                var errors = new Dictionary<string, object>();

                foreach (var keyModelStatePair in modelState)
                {
                    var key = keyModelStatePair.Key;
                    var keys = key.Split(new char[] { '.' });
                    var node = errors;
                    for(var i = 0; i < keys.Length; i++) {
                        var currentField = keys[i];

                        // A segment ending in [digits], such as Items[2], is treated as an indexed
                        // element.
                        if (!Regex.IsMatch(currentField, @"\[[0-9]+\]$"))
                        {
                            if (!node.ContainsKey(currentField)) node.Add(currentField, new Dictionary<string, object>());
                            node = (Dictionary<string, object>)node[currentField];
                        }
                        else
                        {
                            // For Items[2] this gives name Items and index "2"; the index stays a
                            // string key, so the tree holds {Items: {"2": {...}}} rather than a
                            // list.
                            var fields = currentField.Split(new char[] { '[' });
                            var index = fields[1].TrimEnd(new char[] { ']' });
                            var name = fields[0];

                            if (!node.ContainsKey(name))
                            {
                                node.Add(name, new Dictionary<string, object>());
                            }

                            var indexedNode = (Dictionary<string, object>) node[name];

                            if (!indexedNode.ContainsKey(index)) indexedNode.Add(index, new Dictionary<string, object>());

                            node = (Dictionary<string, object>) indexedNode[index] ;
                        }

                        
                        var val = keyModelStatePair.Value;

                        // Example: key conn.Items[2].Name becomes
                        // errors[conn][Items]["2"][Name][Errors], holding that entry's messages.
                        if (i == keys.Length - 1)
                        {
                            node.Add("Errors", val.Errors.Select(x => x.ErrorMessage));
                        }
                    }
                }
                // Setting Response short-circuits the pipeline, so the action never executes.
                actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
    }
}
