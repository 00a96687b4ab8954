/*
 * Loads native-directory security data from "resource/Native Directory" under the given path into
 * the model in a fixed order: users, then groups, then assigned roles. The order matters because
 * the group mapper finds users through the model, and role assignments find users, groups and
 * applications there. Each assigned role is linked to a default security role when its role ID is
 * a known default. It is also linked from each user, group or planning application it names, when
 * the model holds that object.
 */
using System.IO;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using RalroRex;
using System.Collections.Generic;
using EPM;
using Hyperion.Helpers.Helpers;

namespace Hyperion.Mappers.Shared_Services
{
    using Hyperion.Helpers.Files;
    public class EpmSharedServicesPopulator
    {
        private readonly GenerationContext _context;
        private readonly string _pathToProcess;

        public EpmSharedServicesPopulator(GenerationContext context, string pathToProcess)
        {
            _context = context;
            _pathToProcess = pathToProcess;
        }

        public List<xObject> Populate()
        {
            // One reader over the same folder serves all three mappers; each builds its own file
            // or folder path from it.
            var reader = new FileReader(Path.Combine(_pathToProcess, "resource", "Native Directory"));
            var usersMapper = new EpmUserMapper(_context);
            var users = usersMapper.Map(reader);

            foreach (var user in users)
            {
                // Users must be in the model before groups are mapped, since membership rows find
                // users through the model.
                _context.Model.AddObject(user, false);
            }


            var groupMapper = new EpmGroupMapper(_context);
            var groups = groupMapper.Map(reader);

            foreach (var group in groups)
            {
                // A group with user members is already in the model: the group mapper linked it.
                if (_context.Model.Objects.GetByID(group.ID) == null)
                    _context.Model.AddObject(group, false);
            }


            // Role assignments come last, so lookups for both users and groups can succeed.
            var assignedRolesMapper = new EpmAssignedRoleMapper(_context);
            var assignedRoles = assignedRolesMapper.Map(reader);
            foreach (var assignedRole in assignedRoles)
            {

                // Role IDs that are not in the defaults get no security-role link, but can still
                // be linked to a user, group or application below.
                if (DefaultSecurityRoles.GetDefaults.ContainsKey(assignedRole.RoleId))
                {
                    ObjectHelper.Add(assignedRole, new AssignedRoleSecurityRole(), DefaultSecurityRoles.GetDefaults[assignedRole.RoleId]);
                }
                
                if (!string.IsNullOrEmpty(assignedRole.UserId))
                {
                    // A user or group ID that is not in the model leaves that link out; the other
                    // checks still run for the same record.
                    var user = _context.Model.GetObject<SecurityUser>(assignedRole.UserId);
                    if (user != null)
                    {
                        ObjectHelper.Add(user, new SecurityUserRole(), assignedRole);
                    }
                }
                
                if (!string.IsNullOrEmpty(assignedRole.GroupId))
                {
                    var group = _context.Model.GetObject<SecurityGroup>(assignedRole.GroupId);
                    if (group != null)
                    {
                        ObjectHelper.Add(group, new SecurityGroupRole(), assignedRole);
                    }
                }

                if (!string.IsNullOrEmpty(assignedRole.ApplicationName))
                {
                    var app = _context.Model.GetObject<PlanningApplication>(assignedRole.ApplicationName);
                    if (app == null)
                    {
                        // An unknown application only skips its own link, since this is the last
                        // step for the record.
                        continue;
                    }

                    ObjectHelper.Add(app, new ObjectAssignedRole(), assignedRole);
                }

            }

            // The result is always empty; everything this method produces is reached through the
            // model.
            return new List<xObject>();
        }
    }
}
