/*
 * Event data carrying one Repo, set in the constructor and replaceable through its public setter.
 */
using System;

namespace GitElteraLibrary
{
    public class RepositoryEventArgs : EventArgs
    {
        public RepositoryEventArgs(Repo repository)
        {
            Repository = repository;
        }

        public Repo Repository { get; set; }

    }
}
