/*
 * Serves both the add and edit pages for a vessel type. A positive route Id is copied as text into
 * the bound view model and switches the title to edit. Saving sends a create command when that
 * text Id is empty, and otherwise an update command with the Id parsed back to an int. It then
 * reports the outcome through Message and AlertColor.
 */
using Application.Features.VesselTypes.Commands;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Shared.Utils;
using Web.Components.Bases.Buttons;
using Web.Components.Bases.Inputs.TextBoxes;
using Web.Components.Bases.Misc;
using Web.Models;
using Web.Models.Views;

namespace Web.Components.Features.VesselTypes
{
    [StreamRendering(true)]
    [Route("/vessel-types/new")]
    [Route("/vessel-types/{id:int?}/edit")]
    public partial class VesselTypeUpdateComponent : ComponentBase
    {
        [Parameter] public int? Id { get; set; }
        public ComponentState State { get; set; }
        public Alert.Color AlertColor { get; set; }
        public string Message { get; set; }
        public required VesselTypeView VesselTypeView { get; set; }

        public string Title { get; set; } = string.Empty;
        public BaseTextBox DescriptionTextBox { get; set; } = new BaseTextBox();
        public BaseButton SubmitButton { get; set; } = new BaseButton();

        [Inject] private CreateVesselTypeCommandHandler CreateVesselTypeCommandHandler { get; set; }
        [Inject] private UpdateVesselTypeCommandHandler UpdateVesselTypeCommandHandler { get; set; }

        protected override void OnInitialized()
        {
            VesselTypeView = new();
            State = ComponentState.Content;

            // A zero, negative or missing Id is treated as a new record; only a positive Id is
            // copied into the view.
            if (Id is not null && Id > 0)
            {
                VesselTypeView.Id = Id.ToString();
                Title = "Edit Vessel";
            }
            else
            {
                Title = "Add New Vessel";
            }                                    

        } // END OF OnInitialized METHOD

        protected async ValueTask SaveVesselTypeChangesAsync()
        {
            // Set before the command runs, so any render during the await shows the pending state.
            AlertColor = Alert.Color.Info;
            Message = "Processing, please wait...";

            //IF USER IS ADDING A VESSEL TYPE
            var result = VesselTypeView.Id == string.Empty
                ? await CreateVesselTypeCommandHandler.HandleAsync(new CreateVesselTypeCommand(VesselTypeView.Description))
                : await UpdateVesselTypeCommandHandler.HandleAsync(new UpdateVesselTypeCommand(int.Parse(VesselTypeView.Id!), VesselTypeView.Description));

            // Any non-empty Id must be numeric text because it goes through int.Parse;
            // OnInitialized only ever stores an int's digits.
            if (result.HasError)
            {
                // On failure the view model keeps the values that were entered.
                State = ComponentState.Error;
                Message = result.Error.Description;
                AlertColor = Alert.Color.Danger;
                return;
            }

            Message = StringUtils.OperationCompleted;
            AlertColor = Alert.Color.Success;
            // Clearing Id makes the next save a create, even if this page was opened for edit.
            VesselTypeView.Id = string.Empty;
            VesselTypeView.Description = string.Empty;

        } // END SaveVesselTypeChangesAsync METHOD
    }
}
