using System;

namespace Vallevan.Practices.CompositeUI
{
    // Utilizada em forma para cadastro de comandos locais definidos pelo desenvolvedor, visando sincronizar com o Business Component Workflow
    [AttributeUsage(AttributeTargets.Method,AllowMultiple=true)]
    public class LocalCommandHandlerAttribute : Attribute
    {
        private string commandName;

        /// <summary>
        /// AllowMultiple lets one method carry several of these, one for each command name it
        /// handles.
        /// </summary>
        public LocalCommandHandlerAttribute(string commandName)
        {
            this.commandName = commandName;
        }

        public string CommandName { get { return this.commandName; } }
    }
}
