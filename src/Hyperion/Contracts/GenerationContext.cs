using Enums = Hyperion.Contracts.Enums;
using System;
using System.Collections.Generic;
using EPM;
using RalroRex.Common;

namespace Hyperion.Contracts
{
	/// <summary>
	/// Context during an async run.
	/// Stores state information
	/// </summary>
	public class GenerationContext
	{
		/// <summary>
		/// Both constructors create an empty UniqueName stack, so callers can push without a null
		/// check.
		/// </summary>
		public GenerationContext()
		{
			UniqueName = new Stack<string>();
			Model = new EPM.Model();
		}

		/// <summary>
		/// Uses the given model instead of a new one, so the context shares that instance with the
		/// caller.
		/// </summary>
		public GenerationContext(Model m)
		{
			UniqueName = new Stack<string>();
			Model = m;
		}

		/// <summary>
		/// Gets or sets the unique name.
		/// This is used as a LIFO stack to populate unique names for objects
		/// IE everything will have a unique name assigned to UniqueName and then popped off when done.
		/// This is NOT guaranteed to be unique, due to the design of the LIFO stack so naming issues can still be encountered.
		/// </summary>
		/// <value>
		/// The unique name.
		/// </value>
		public Stack<string> UniqueName { get; set; }

		/// <summary>
		/// Gets or sets the data structure that contains the local instance of the model.
		/// </summary>
		/// <value>
		/// The model.
		/// </value>
		public Model Model { get; set; }

		/// <summary>
		/// Gets or sets the configuration for the object.
		/// </summary>
		/// <value>
		/// The configuration.
		/// </value>
		public GenerationManagerConfiguration Configuration { get; set; }

		/// <summary>
		/// Gets or sets the service URL.
		/// </summary>
		/// <value>
		/// The service URL.
		/// </value>
		public string ServiceUrl { get; set; }

		/// <summary>
		/// Gets or sets the session id.
		/// </summary>
		/// <value>
		/// The session identifier.
		/// </value>
		public Guid SessionId { get; set; }

		/// <summary>
		/// Gets or sets the Q DLogger instance.
		/// </summary>
		/// <value>
		/// The Q DLogger instance
		/// </value>
		public IQDLogger Logger { get; set; }
	}
}
