/*
 * Composes chore queries with nested expansions. Each Expand method creates a fresh sub-query,
 * lets the caller's delegate configure it, stores that sub-query's Build() output in Expansions
 * and returns this query so calls can chain. Execute hands Build(true) to a chore client's Get and
 * returns whatever it yields.
 */
using System;
using System.Collections.Generic;

using Integration.Services.Api;
using Integration.Services.Api.Chores;
using Integration.Services.Clients.v1.Processes;

namespace Integration.Services.Clients.v1.Chores
{
  public class ChoreQuery : OQuery<ChoreQuery, ChoreProperties>
  {
    public ChoreQuery()
    {
      Name = "Chores";
    }

    public ChoreQuery ExpandChoreTasks(Func<ChoreTaskQuery, ChoreTaskQuery> query)
    {
      var choreTaskQuery = query(new ChoreTaskQuery());
      // Repeated calls append repeated entries; nothing here checks for duplicates.
      Expansions.Add(choreTaskQuery.Build());

      return this;
    }

    public IEnumerable<Chore> Execute(Client<Chore> choreClient)
    {
      // Unlike the expansion paths, which call Build() with no argument, the top-level query is
      // built with true.
      return choreClient.Get(Build(true));
    }

    public void Execute(Client<Chore> choreClient, OCommand command) { }
  }


  public class ChoreTaskQuery: OQuery<ChoreTaskQuery, ChoreTaskProperties>
  {
		public ChoreTaskQuery()
		{
			Name = "Tasks";
		}

    public ChoreTaskQuery ExpandProcess(Func<SingleProcessQuery, SingleProcessQuery> query)
    {
      var processQuery = query(new SingleProcessQuery());
      Expansions.Add(processQuery.Build());

      return this;
    }

    public ChoreTaskQuery ExpandChore(Func<SingleChoreQuery, SingleChoreQuery> query)
    {
      var choreQuery = query(new SingleChoreQuery());
      Expansions.Add(choreQuery.Build());

      return this;
    }
  }
  
  public class SingleChoreQuery : OQuery<SingleChoreQuery, ChoreProperties>
  {
    public SingleChoreQuery()
    {
			Name = "Chore";
    }
  }

	public class ChoreTaskParameterQuery : OQuery<ChoreTaskParameterQuery, ChoreTaskProperties>
	{
		public ChoreTaskParameterQuery()
		{
			Name = "Parameters";
		}
	}
}
