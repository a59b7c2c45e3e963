/*
 * Bundles the models, services, application UI state, one canvas-edit group with its workspace,
 * and that group's helper methods into one read-only object, so each canvas-edit operation
 * receives them together.
 */
namespace SpriteEditor
{
    internal class CanvasEditOperationArguments
    {
        public readonly ModelProvider Models;
        public readonly ServiceProvider Services;
        public readonly UiStateManager UiState;
        public readonly UiStateManagerCanvasEditGroup UiStateGroup;
        public readonly UiStateManagerCanvasEditGroupWorkspace Workspace;
        public readonly CanvasEditOperationGeneralMethodProvider Methods;

        public CanvasEditOperationArguments(ModelProvider models, ServiceProvider services, UiStateManager uiState, UiStateManagerCanvasEditGroup uiStateGroup, UiStateManagerCanvasEditGroupWorkspace workspace, CanvasEditOperationGeneralMethodProvider methods)
        {
            // Each reference is stored as given, with no null checks.
            Models = models;
            Services = services;
            UiState = uiState;
            UiStateGroup = uiStateGroup;
            Workspace = workspace;
            Methods = methods;
        }
    }
}
