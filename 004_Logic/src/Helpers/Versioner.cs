using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DarkHelpers;

namespace Logic.Helpers
{
    /// <summary>
    /// Provides the <see cref="Versions"/> collection, knowledge about <see cref="CurrentVersion"/>,
    /// <see cref="LatestVersionLoaded"/> and a command (<see cref="LoadLatestVersionCommand"/>) that sets
    /// <see cref="CurrentVersion"/> to latest version.
    /// Works with generic class <typeparamref name="T"/>.
    /// </summary>
    public partial class Versioner<T> : ObservableObject where T : IComparable
    {
        /// <summary>
        /// The generated setter calls OnCurrentVersionChanged only when the new value differs from
        /// the current one, so assigning the same version recomputes no flags and raises no event.
        /// </summary>
        [ObservableProperty] private T _currentVersion;
        [ObservableProperty] private bool _latestVersionLoaded;
        [ObservableProperty] private bool _otherThanLatestVersionLoaded;

        public DarkObservableCollection<T> Versions { get; } = new();

        /// <param name="wantedCurrentVersion">if in <paramref name="versions"/>, becomes <see cref="CurrentVersion" /></param>
        /// <param name="versions">available versions</param>
        public Versioner(T wantedCurrentVersion, IEnumerable<T> versions)
        {
            // Versions must be filled before CurrentVersion is set, because the change handler
            // works out the latest-loaded flags from Versions.
            Versions.ReplaceRange(versions);
            // Throws when no version can be picked, e.g. versions is empty and T is a reference
            // type. versions is enumerated here and again inside TryGetVersion, so it must be
            // re-enumerable.
            var version = TryGetVersion(wantedCurrentVersion, versions);
            CurrentVersion = version;
        }

        [RelayCommand]
        public async Task LoadLatestVersion()
        {
            // Takes the highest version by IComparable, sorting off the calling thread.
            var latestVersion = await Task.Run(()
                => Versions.OrderByDescending(a => a).FirstOrDefault()
            );
            if (latestVersion is not null)
                CurrentVersion = latestVersion;
        }

        private void UpdateLatestVersionLoaded()
        {
            var latestVersion = Versions.OrderByDescending(a => a).FirstOrDefault();
            // An empty Versions list counts as the latest version being loaded.
            if (latestVersion == null)
            {
                LatestVersionLoaded = true;
                OtherThanLatestVersionLoaded = false;
            }
            else
            {
                // Uses equality, not CompareTo, so T's Equals and CompareTo must agree for these
                // flags to be right.
                var latestVersionIsLoaded = EqualityComparer<T>.Default.Equals(_currentVersion, latestVersion);
                LatestVersionLoaded = latestVersionIsLoaded;
                OtherThanLatestVersionLoaded = !latestVersionIsLoaded;
            }
        }

        /// <returns><paramref name="wantedVersion"/> if in <paramref name="availableVersions"/> or the latest one from <paramref name="availableVersions"/></returns>
        private T TryGetVersion(T wantedVersion, IEnumerable<T> availableVersions)
        {
            if (availableVersions.Contains(wantedVersion) == true)
                return wantedVersion;

            var latestVersion = availableVersions.OrderByDescending(a => a).FirstOrDefault();
            if (latestVersion != null)
                return latestVersion;

            throw new Exception("Versioner: No versions are available");
        }

        public event EventHandler? CurrentVersionChanged;

        /// <summary>Executes the logic for when <see cref="CurrentVersion"/> is changed.</summary>
        /// <param name="value">The new property value being set.</param>
        partial void OnCurrentVersionChanged(T value)
        {
            UpdateLatestVersionLoaded();
            // The sender is the new version, not this Versioner.
            CurrentVersionChanged?.Invoke(CurrentVersion, EventArgs.Empty);
        }
    }
}
