namespace MapEditor.Preview
{
    /// <summary>
    /// Signature of PreviewControl.LayerPreviewUpdated, which LayerListBox handles.
    /// </summary>
    delegate void LayerPreviewUpdatedEventHandler(object sender, LayerPreviewUpdatedEventArgs e);
}
