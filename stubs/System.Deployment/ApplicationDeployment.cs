/*
 * Stand-in for System.Deployment.Application.ApplicationDeployment (ClickOnce), which Mono does
 * not ship. A program started on this machine never comes from a ClickOnce deployment, so
 * IsNetworkDeployed is false and, as in the real class, CurrentDeployment then throws.
 */
using System;

namespace System.Deployment.Application
{
    public sealed class ApplicationDeployment
    {
        public static bool IsNetworkDeployed => false;

        public static ApplicationDeployment CurrentDeployment =>
            throw new InvalidOperationException("Application identity is not set: the program was not deployed with ClickOnce.");

        public Version CurrentVersion { get; private set; }
    }
}
