/*
 * Exposes an application's settings as typed properties over the key/value store inherited from
 * xObject. Each getter reads through ValueString, ValueInt or ValueBoolean, and each setter passes
 * the new value to SetData under a key spelled like the property. Enum properties cast the stored
 * integer to StorageType or MinimumAccessLevel on read. The owning Server is not stored on the
 * object: Parent looks it up on each call as a ServerApplication relationship in Context, and
 * Search exposes the same lookup.
 */
using System;
using System.Collections.Generic;
using RalroRex;
using EPM;
using RalroRex.Hyperion;
using EPM.Enums;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]

    public class Application : xObject
    {
        public Server Parent
        {
            get
            {
                // Asks Context for the first relationship matching Server, ServerApplication, this
                // object's runtime type and its ID. When none is found, the ?. operator yields
                // null, so Parent returns null rather than throwing.
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(Server), typeof(ServerApplication), GetType(), ID);
                return (Server)relationship?.Source;
            }
        }

        /// <summary>
        /// Marked NonSearchable and simply returns Parent, so each read repeats the relationship
        /// lookup.
        /// </summary>
        [NonSearchable("")]
        public Server Search { get => Parent; }

        public override string UniqueName
        {
            get
            {
                return ValueString();
            }
            set
            {
                SetData("UniqueName", value);
            }
        }

        [CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Description
        {
            get
            {
                return ValueString();
            }
            set
            {
                SetData("Description", value);
            }
        }

        /// <summary>
        /// The getter casts the stored integer straight to StorageType, so a stored number with no
        /// named member still comes back as an unnamed enum value rather than failing.
        /// </summary>
        public StorageType StorageType
        {
            get
            {
                return (StorageType)ValueInt();
            }
            set
            {
                SetData("StorageType", value);
            }
        }

        public bool Startup_AllowUsersToStartApplication
        {
            get
            {
                return ValueBoolean();
            }
            set
            {
                SetData("Startup_AllowUsersToStartApplication", value);
            }
        }

        public bool Startup_StartApplicationWhenEssbaseServerStarts
        {
            get
            {
                return ValueBoolean();
            }
            set
            {
                SetData("Startup_StartApplicationWhenEssbaseServerStarts", value);
            }
        }

        public bool Security_AllowCommands
        {
            get
            {
                return ValueBoolean();
            }
            set
            {
                SetData("Security_AllowCommands", value);
            }
        }

        public bool Security_AllowConnects
        {
            get
            {
                return ValueBoolean();
            }
            set
            {
                SetData("Security_AllowConnects", value);
            }
        }

        public bool Security_AllowUpdates
        {
            get
            {
                return ValueBoolean();
            }
            set
            {
                SetData("Security_AllowUpdates", value);
            }
        }

        public bool Security_EnableSecurity
        {
            get
            {
                return ValueBoolean();
            }
            set
            {
                SetData("Security_EnableSecurity", value);
            }
        }

        public MinimumAccessLevel MinimumAccessLevel
        {
            get
            {
                return (MinimumAccessLevel)ValueInt();
            }
            set
            {
                SetData("MinimumAccessLevel", value);
            }
        }

        /// <summary>
        /// Stored and read as a plain int; no range is checked here, so zero or negative values
        /// pass through unchanged.
        /// </summary>
        public int PendingCacheSizeLimit
        {
            get
            {
                return ValueInt();
            }
            set
            {
                SetData("PendingCacheSizeLimit", value);
            }
        }

        public bool UnicodeMode
        {
            get
            {
                return ValueBoolean();
            }
            set
            {
                SetData("UnicodeMode", value);
            }
        }

        public string SourceFile
        {
            get
            {
                return "";
            }
            set
            {

            }
        }

        /// <summary>
        /// Reports GenerateDate from the base object, and assignments are discarded, so this value
        /// cannot be changed through this property.
        /// </summary>
        public DateTime? LastUpdateFile
        {
            get
            {
                return GenerateDate;
            }
            set
            {

            }
        }
        /// <summary>
        /// Stored under the key Order like the other settings; nothing in this class keeps Order
        /// values distinct between applications.
        /// </summary>
        public int Order
        {
            get
            {
                return ValueInt();
            }
            set
            {
                SetData("Order", value);
            }
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }
    }
}
