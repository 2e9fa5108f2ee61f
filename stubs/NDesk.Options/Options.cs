// Stand-in for NDesk.Options, which no package registry serves: OptionSet and OptionException
// hand on to Mono.Options, its successor, with only what Program calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace NDesk.Options
{
    public class OptionException : Exception
    {
        public OptionException(string message, string optionName, Exception innerException)
            : base(message, innerException)
        {
            OptionName = optionName;
        }

        public string OptionName { get; }
    }

    /// <summary>
    /// NDesk's OptionSet is a keyed collection of its options; this one only enumerates them, with
    /// no lookup by name, Count or removal.
    /// </summary>
    public class OptionSet : IEnumerable
    {
        private readonly Mono.Options.OptionSet options = new Mono.Options.OptionSet();

        public OptionSet Add(string prototype, string description, Action<string> action)
        {
            options.Add(prototype, description, action);
            return this;
        }

        public OptionSet Add<T>(string prototype, string description, Action<T> action)
        {
            options.Add(prototype, description, action);
            return this;
        }

        public List<string> Parse(IEnumerable<string> arguments)
        {
            try
            {
                return options.Parse(arguments);
            }
            catch (Mono.Options.OptionException e)
            {
                throw new OptionException(e.Message, e.OptionName, e);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return options.GetEnumerator();
        }
    }
}
