/*
 * Glossary entry with id, name, version, link and a description key.
 */
using System;

namespace TM1.Deployment
{
    public class TechnicalGlossaryObject
    {
        public Guid Id { set; get; }

        public string Name { set; get; }

        public string Version { set; get; }

        public string Link { set; get; }

        public string DescriptionKey { set; get; }
    }
}
