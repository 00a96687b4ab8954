/*
 * Single-property row type holding one technical glossary version string.
 */
using System;

namespace TM1.Deployment
{
    public class TechnicalGlossaryVersionsObject
    {
        public string Version { set; get; }

    }
}
