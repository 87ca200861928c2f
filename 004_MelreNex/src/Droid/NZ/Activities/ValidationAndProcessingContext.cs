/*
 * Carries validation error messages and tagged logbook entry wrappers between processing steps;
 * subclassing Java.Lang.Object lets it go where Android expects a Java object.
 */
using Java.Lang;
using System;
using System.Collections.Generic;
using Object=Java.Lang.Object;


namespace MelreNex.Droid.NZ.Activities
{
    public class ValidationAndProcessingContext : Object
    {

        public List<string> ErrorMessages { get; set; }
        public List<ViewControllers.TaggableJavaObjectWrapper< Core.Shared.Models.LogbookEntryWrapper, short >> Entries { get; set; }

        /// <summary>
        /// A null list and an empty list both mean no errors.
        /// </summary>
        public bool HasErrors() => ErrorMessages != null && ErrorMessages.Count > 0;

    }
}
