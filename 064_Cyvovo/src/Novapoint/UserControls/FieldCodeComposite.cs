/*
 * Keeps an ordered list of field code elements with an optional id, and turns a list of such
 * composites into an ObjectCodeIndexWrapper. For each composite, the builder pairs every element's
 * task with its property name. It also builds a format string from the id, IdDelimiter, and each
 * element's prefix, numbered placeholder and postfix. The pairs and format string are then added
 * to the index against the model.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Core;

namespace Cyvovo.Novapoint.UserControls
{
    public class FieldCodeComposite
    {
        private string m_Id;
        private readonly List<FieldCodeElement> m_Elements = new List<FieldCodeElement>(); //Elements for IndexBuilder

        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        /// <summary>
        /// Returns the live list, so callers and Add/Remove all change the same elements.
        /// </summary>
        public List<FieldCodeElement> Elements  
        {
            get { return m_Elements; }
        }

        public int Count
        {
            get { return m_Elements.Count; }
        }

        public void Add(FieldCodeElement element)
        {
            Elements.Add(element);
        }

        public void Remove(FieldCodeElement element)
        {
            Elements.Remove(element);
        }

        public static ObjectCodeIndexWrapper BuildFieldCodeIndex(QuadriModel model, List<FieldCodeComposite> codes, string separator = "")
        {
            if (model == null)
                return null;
            // A null model or a null or empty code list yields null rather than an empty index.
            if (codes == null || codes.Count == 0)
                return null;

            var log = LogManager.GetLogger(typeof(ObjectCodeIndexWrapper));

            log.Debug($"Start building field code index");
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            // The separator argument becomes the index's Delimiter.
            var index = new ObjectCodeIndexWrapper
            {
                Delimiter = separator,
            };

            foreach (var code in codes)
            {
                // Element order here matches the placeholder numbers below: the pair at position 0
                // fills {0}, and so on.
                var tuple = new List<Tuple<QuadriTaskDefinition, string>>(code.Elements.Select(e => Tuple.Create((QuadriTaskDefinition)e.FieldCodeValue.Task, e.FieldCodeValue.FieldCodePropertyName)));

                var sb = new StringBuilder();
                if (!string.IsNullOrEmpty(code.Id))
                {
                    sb.Append(code.Id);
                }
                // IdDelimiter is appended even when Id is empty, so every format string contains
                // it.
                sb.Append(ObjectCodeIndexWrapper.IdDelimiter);

                int i = 0;
                foreach (var tuple_element in code.Elements)
                {
                    // Example: with Id "A" and elements ("(", ")") and ("-", ""), the format
                    // becomes "A" + IdDelimiter + "({0})-{1}".
                    sb.Append(tuple_element.Prefix + "{" + i++ + "}" + tuple_element.Postfix);
                }
                index.AddToIndex(model, tuple, sb.ToString());   
            }

            stopwatch.Stop();
            log.Debug($"Done building field code index. [{stopwatch.ElapsedMilliseconds}ms]");
            return index;
        }
    }
}
