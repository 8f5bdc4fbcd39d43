/*
 * Event data pairing a Repo with a package id, both set by the constructor and replaceable
 * afterwards.
 */
using System;

namespace GitElteraLibrary
{
    public class ModifyLibraryOutputEventArgs : EventArgs
    {
        public ModifyLibraryOutputEventArgs(Repo repository, string packageId)
        {
            Repository = repository;
            PackageId = packageId;
        }

        public Repo Repository { get; set; }

        public string PackageId { get; set; }
    }
}
