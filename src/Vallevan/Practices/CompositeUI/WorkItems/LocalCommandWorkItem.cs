using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;

namespace Vallevan.Practices.CompositeUI.WorkItems
{
    /// <summary>
    /// Runs each public method marked with <see cref="LocalCommandHandlerAttribute"/> on an object
    /// in Items when the command of that name in this work item executes, whether the object or
    /// the command was added first. Handlers take (object sender, EventArgs e).
    /// </summary>
    public class LocalCommandWorkItem : WorkItem
    {
        public LocalCommandWorkItem()
        {
            Items.Added += delegate(object sender, DataEventArgs<KeyValuePair<string, object>> e)
            {
                foreach (KeyValuePair<string, Command> command in Commands)
                {
                    AddLocalHandlers(e.Data.Value, command.Key, command.Value);
                }
            };
            Commands.Added += delegate(object sender, DataEventArgs<KeyValuePair<string, Command>> e)
            {
                foreach (KeyValuePair<string, object> item in Items)
                {
                    AddLocalHandlers(item.Value, e.Data.Key, e.Data.Value);
                }
            };
        }

        private static void AddLocalHandlers(object target, string commandName, Command command)
        {
            foreach (MethodInfo method in target.GetType().GetMethods())
            {
                foreach (LocalCommandHandlerAttribute attribute in method.GetCustomAttributes(typeof(LocalCommandHandlerAttribute), true))
                {
                    if (attribute.CommandName == commandName)
                    {
                        command.ExecuteAction += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), target, method);
                    }
                }
            }
        }
    }
}
