/*
 * Draws one map frame for a render surface into a multisampled Direct3D 11 target, then resolves
 * or copies it into the surface's shared texture. Render is the entry point: while holding a lock
 * on the device it clears the targets and loads projection, cache and canvas-scale constants into
 * the SHP, TXT and DAT shader variable groups. It then draws in a fixed order: GIS layers below,
 * the selected dataset layer or mosaic members, annotations, GIS layers above, OpenStreetMap,
 * monitors and overlays, the tool overlay, the distance scale and the dataset labels.
 * RenderGISLayer passes each visible shapefile to RenderShapefile; that method, RenderSyncOverlay
 * and RenderOpenStreetMap use the shader constants and target bindings Render left in place. The
 * frame is bracketed by GPU timestamp queries, which are returned as a FrameQuerySet after a flush
 * that does not wait for the GPU.
 */
using System;
using System.Windows.Media;
using System.Collections.Generic;
using SlimDX;
using SlimDX.Direct3D11;
using System.Linq;
using System.Windows;
using GURU2.GIS;
using GURU2.GIS.Projections;
using GURU2.Data;
using GURU2.DirectX;
using GURU2.Operations;
using GURU2.Utilities;
using GURU2.Rendering.Viewports;
using Viewport = GURU2.Rendering.Viewports.Viewport;
using System.Collections.Concurrent;

namespace GURU2.Rendering
{
    /// <summary>
    /// Render engine for geographic surfaces; every draw goes through the device's immediate
    /// context and the shared shader variables on Renderer.
    /// </summary>
    public class GeometricRenderEngine : RenderEngine
    {
        #region Members
        /// <summary>
        /// Surface that supplies the control, viewport, data binding, product and mosaic for each
        /// frame; Render and GetDPIScale use it without a null check, so it must be assigned before
        /// either is called.
        /// </summary>
        public RenderSurface rs;
        /// <summary>
        /// Alpha blend state built once in the constructor and bound by SetupBlend at the start of
        /// each frame.
        /// </summary>
        private BlendState bs_pre = null;
        /// <summary>
        /// Query set of the most recent frame that was drawn; each drawing call to Render replaces
        /// it.
        /// </summary>
        private FrameQuerySet LastFrameQuery = null;
        #endregion

        #region Initialization
        /// <summary>
        /// Stores the device and control, then builds the blend state that every frame uses.
        /// </summary>
        public GeometricRenderEngine(D3DControl control, Device d)
        {
            Device = d; Control = control;

            // The settings below give color = source * sourceAlpha + destination * (1 -
            // sourceAlpha); for example, a 0.5-alpha red drawn over white gives half red and half
            // white.
            BlendStateDescription bsd = new BlendStateDescription();
            {
                //Use standard alpha blending mode
                bsd.IndependentBlendEnable = true;
                // Only render target 0 is described; with IndependentBlendEnable set, any other
                // target uses its own default description, which has blending off.
                bsd.RenderTargets[0].BlendEnable = true;
                bsd.RenderTargets[0].RenderTargetWriteMask =
                      ColorWriteMaskFlags.All;
                bsd.RenderTargets[0].SourceBlend = BlendOption.SourceAlpha;
                bsd.RenderTargets[0].DestinationBlend = BlendOption.InverseSourceAlpha;
                bsd.RenderTargets[0].BlendOperation = BlendOperation.Add;
                bsd.RenderTargets[0].BlendOperationAlpha = BlendOperation.Add;
                // Alpha uses One + One, so coverage adds up: 0.5 drawn over 1.0 gives 1.5, which a
                // normalized unsigned target stores as 1.0.
                bsd.RenderTargets[0].SourceBlendAlpha = BlendOption.One;
                bsd.RenderTargets[0].DestinationBlendAlpha = BlendOption.One;
                bsd.AlphaToCoverageEnable = false;

                // The state is created on Renderer.device, the same device object Render locks.
                bs_pre = BlendState.FromDescription(Renderer.device, bsd);
            }
        }
        /// <summary>
        /// Return the DPI scale at which we are rendering
        /// </summary>
        /// <returns></returns>
        public DpiScale GetDPIScale()
        {
            // Reads the WPF DPI of the surface's control, so it needs rs and its control to exist.
            return VisualTreeHelper.GetDpi(rs.control);
        }
        #endregion

        #region Rendering
        private delegate void EmptyDelegate();
        /// <summary>
        /// Draws a full frame only when CanvasInvalid is set; otherwise it returns null and creates
        /// no queries.
        /// </summary>
        public override FrameQuerySet Render()
        {
            // Every immediate-context call in the frame happens inside this lock, so other code
            // that locks Renderer.device cannot interleave its GPU commands with this frame's.
            lock (Renderer.device)
            {
                // With nothing to redraw, the caller gets null instead of a query set.
                if (CanvasInvalid == false)
                    return null;

                // The disjoint query spans the whole frame and reports whether the two timestamps
                // taken inside it can be compared, and at what frequency.
                QueryDescription qdt = new QueryDescription(QueryType.TimestampDisjoint, QueryFlags.None);
                Query t = new Query(Device, qdt);

                QueryDescription qdo = new QueryDescription(QueryType.Timestamp, QueryFlags.None);
                // ov marks the start of the frame and ovr1 the end; new queries are made every
                // frame and passed to the returned FrameQuerySet.
                Query ov = new Query(Device, qdo), ovr1 = new Query(Device, qdo);

                // Timestamp queries are only ended, never begun; ending ov right after beginning t
                // records the frame's start time.
                Device.ImmediateContext.Begin(t);
                Device.ImmediateContext.End(ov);

                //First, set output targets
                //
                RenderTargetView rtv = rs.control.MSAAView;
                // Depth plus MSAA color is the default binding; later passes bind color alone and
                // then restore this pair.
                Device.ImmediateContext.OutputMerger.SetTargets(rs.control.DepthView, rtv);
                // Depth is cleared to 1.0, the far end of the 0..1 range that the DrawDepth values
                // below use.
                Device.ImmediateContext.ClearDepthStencilView(rs.control.DepthView, DepthStencilClearFlags.Depth | DepthStencilClearFlags.Stencil, 1.0f, 0);

                //Set viewport exactly for this element
                Device.ImmediateContext.Rasterizer.SetViewports(new SlimDX.Direct3D11.Viewport(0.0f, 0.0f, TextureWidth, TextureHeight, 0.0f, 1.0f));

                //Clear the render target to background color
                Device.ImmediateContext.ClearRenderTargetView(rtv, new Color4(1.0f, App.Renderer_MapBG_R / 255.0f, App.Renderer_MapBG_G / 255.0f, App.Renderer_MapBG_B / 255.0f));

                //First determine the type of the shapefile
                //
                DatasetLayerType dt = DatasetLayerType.GeoPPI;
                // Binds the constructor's alpha blend state before any drawing.
                SetupBlend(false);
                // dl stays null and dt stays GeoPPI when there is no binding or no selected layer,
                // so an empty surface still gets the geographic layers and overlays.
                DatasetLayer dl = null;
                if (rs.dataBinding != null)
                {
                    dl = rs.GetSelectedDatasetLayer();
                    if (dl != null)
                        dt = dl.Type;
                }

                //Get size and special render parameters
                //
                Size cs = rs.GetClientSize();
                // A surface that has not been laid out reports width 0 or infinity; it is treated
                // as 1x1 so hw is never 0 and mpx never becomes infinite.
                if (cs.Width == 0 || double.IsInfinity(cs.Width))
                {
                    cs.Width = 1; cs.Height = 1;
                }

                // The viewport scale for the current layer type converts the client size into the
                // map units the shaders work in.
                double Dots_per_Meter = rs.viewport.GetScale(dt);
                double width = cs.Width * Dots_per_Meter;
                double height = cs.Height * Dots_per_Meter;

                //Calculate half dimensions in scale meters
                double hw = width / 2.0;
                double hh = height / 2.0;
                // mpx and mpy are reciprocal half extents: with width 800 and scale 100, width
                // becomes 80000, hw 40000 and mpx 0.000025, so an offset of 40000 from the center
                // multiplies to 1.
                double mpx = 1.0 / hw; double mpy = 1.0 / hh;

                // SHP, TXT and DAT are separate variable groups, so the same canvas and projection
                // values are written into each one that is used.
                Renderer.SHP_InverseCanvasHalfWidth.Set((float)mpx);
                Renderer.SHP_InverseCanvasHalfHeight.Set((float)mpy);

                Renderer.TXT_InverseCanvasHalfWidth.Set((float)mpx);
                Renderer.TXT_InverseCanvasHalfHeight.Set((float)mpy);

                // The projection always comes from the GeoPPI viewport, whatever dt is; that
                // viewport must be a LambertViewport, otherwise the as-cast yields null and
                // reading projection throws.
                Lambert lcp = (rs.viewport.Viewports[DatasetLayerType.GeoPPI] as LambertViewport).projection;
                Renderer.SHP_SP0.Set((float)lcp.SP0);
                // The reference longitude is scaled by the same constant and truncated to int for
                // the SHP, TXT and DAT groups.
                Renderer.SHP_RLon.Set((int)(lcp.ReferenceLongitude * 11930464.711111112));
                Renderer.SHP_p0.Set((float)lcp.p0);
                Renderer.SHP_n.Set((float)lcp.n);
                Renderer.SHP_F.Set((float)lcp.F);

                Renderer.TXT_SP0.Set((float)lcp.SP0);
                Renderer.TXT_RLon.Set((int)(lcp.ReferenceLongitude * 11930464.711111112));
                Renderer.TXT_p0.Set((float)lcp.p0);
                Renderer.TXT_n.Set((float)lcp.n);
                Renderer.TXT_F.Set((float)lcp.F);

                //Get cache textures for this viewport
                LambertViewport vp = rs.viewport.GeoVP;

                // Cache constants are updated only when the viewport has a cache; without one, the
                // shaders keep whatever cache values were last set.
                if (vp.pCache != null)
                {
                    Renderer.SHP_CacheHeight.Set((float)vp.pCache.Height);
                    Renderer.SHP_CacheSouth.Set((float)(vp.pCache.SouthBound));
                    Renderer.SHP_CacheNorth.Set((float)(vp.pCache.NorthBound));
                    Renderer.SHP_CacheCenter.Set((float)vp.pCache.CenterRho);
                    Renderer.SHP_Cache.SetResource(vp.pCache.RhoTexture.TextureSRV);

                    Renderer.TXT_CacheHeight.Set((float)vp.pCache.Height);
                    Renderer.TXT_CacheSouth.Set((float)(vp.pCache.SouthBound));
                    Renderer.TXT_CacheNorth.Set((float)(vp.pCache.NorthBound));
                    Renderer.TXT_CacheCenter.Set((float)vp.pCache.CenterRho);
                    Renderer.TXT_Cache.SetResource(vp.pCache.RhoTexture.TextureSRV);
                }

                //Render geographic layer first.  
                //
                double Scale = rs.viewport.GeoVP.GetScaleDenominator();
                // Now is whole seconds since 1970-01-01; a loop cursor of 1970-01-01 00:01:00
                // gives 60, and a cursor before 1970 leaves the wall-clock value in place.
                int Now = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;

                if (rs.dataBinding != null && !(rs.dataBinding.DataLooper.CursorTime.Year < 1970))
                {
                    Now = (int)(rs.dataBinding.DataLooper.CursorTime - new DateTime(1970, 1, 1)).TotalSeconds;
                }

                // GIS layers below the data are drawn only for GeoPPI and GeoGrid; the loop runs
                // from the last entry to the first, so entry 0 is drawn last.
                if (dt == DatasetLayerType.GeoPPI || dt == DatasetLayerType.GeoGrid)
                {
                    for (int i = Geographer.LayersBelow.Count - 1; i >= 0; i--)
                    {
                        GISLayerMetadata gisl = Geographer.LayersBelow[i];

                        // Layers switched off are skipped without touching any shader state.
                        if (gisl.Render == false)
                            continue;

                        RenderGISLayer(gisl, Scale);
                    } 
                }

                //
                //Render Data Layer
                if (dl != null)
                {
                    //Update all dataset-specific properties below
                    //
                    Renderer.DAT_InverseCanvasHalfWidth.Set((float)mpx);
                    // dl is only non-null when rs.dataBinding is non-null, so the data branch
                    // below can use the binding without checking it.
                    Renderer.DAT_InverseCanvasHalfHeight.Set((float)mpy);
                    // Data draws at depth 0.5; annotation shapes are set to 0.499 and text to 0.0
                    // later.
                    Renderer.DAT_DrawDepth.Set(0.5f);
                    Renderer.DAT_SP0.Set((float)lcp.SP0);
                    Renderer.DAT_RLon.Set((int)(lcp.ReferenceLongitude * 11930464.711111112));
                    Renderer.DAT_p0.Set((float)lcp.p0);
                    Renderer.DAT_n.Set((float)lcp.n);
                    Renderer.DAT_F.Set((float)lcp.F);

                    //
                    if(vp.pCache != null && vp.pCache.CacheTrig)
                    {
                        Renderer.DAT_TrigCached.Set(1);
                        Renderer.DAT_CacheBound.Set(vp.pCache.LonBound);
                        Renderer.DAT_CacheFactor.Set(vp.pCache.LonFactor);
                        Renderer.DAT_SinCache.SetResource(vp.pCache.SinTexture.TextureSRV);
                        Renderer.DAT_CosCache.SetResource(vp.pCache.CosTexture.TextureSRV);
                    }
                    else
                    {
                        Renderer.DAT_TrigCached.Set(0);
                    }
                    //
                    // Set origin of coordinates to center of text screen
                    //
                    Renderer.DAT_CenterX.Set((float)rs.viewport.Viewports[dl.Type].Origin.X);
                    // Both origin components come from the viewport that matches the selected
                    // layer's type, not from the GeoPPI viewport.
                    Renderer.DAT_CenterY.Set((float)rs.viewport.Viewports[dl.Type].Origin.Y);

                    //
                    //Filtering
                    //
                    if (rs.dataBinding.FilterProduct != "[none]" && rs.RenderMode == RenderMode.SingleLayer)
                    {
                        // Filtering applies only in single-layer mode and only when the filter
                        // product is not the literal "[none]".
                        Renderer.DAT_FilterActive.Set(1);
                        Renderer.DAT_FilterValue.Set(rs.dataBinding.FilterValue);
                        Renderer.DAT_FilterComparison.Set(rs.dataBinding.FilterOperation);
                    }
                    else
                    {
                        // Filtering is off here; the next step turns smoothing on only for GeoGrid
                        // or Grid layers when the surface requests it.
                        Renderer.DAT_FilterActive.Set(0);
                    }

                    //Smoothing
                    //
                    if (rs.Smoothe && (dt == DatasetLayerType.GeoGrid || dt == DatasetLayerType.Grid))
                        Renderer.DAT_Smooth.Set(1);
                    else
                        Renderer.DAT_Smooth.Set(0);

                    //Call our new routine to update colormap...
                    //
                    if (rs.RenderMode == RenderMode.SingleLayer)
                    {
                        // Single-layer mode draws the selected layer with the surface's product
                        // and the binding's filter product.
                        dl.Render(rs.Product, rs.dataBinding.FilterProduct);
                    }
                    else
                    {
                        // Mosaic members draw with no depth buffer bound, so where they overlap
                        // the later member blends over the earlier one.
                        Device.ImmediateContext.OutputMerger.SetTargets(rtv);

                        // Members are matched by index to MemberNames, which selects both the
                        // product and the gate restrictor dictionary for that member.
                        for (int i = 0; i < rs.Mosaic.Members.Count; i++)
                        {
                            string prod = rs.Mosaic.SelectedProducts[rs.Mosaic.MemberNames[i]];
                            DatasetLayer pdl = rs.Mosaic.Members[i].Bindings[0].GetSelectedDatasetLayer(prod);
                            // A member with no layer for its chosen product is skipped.
                            if (pdl == null)
                                continue;

                            DateTime vt = pdl.GetStartTime();
                            TextureObject1D t1;
                            // The restrictor texture is looked up by the layer's exact start time;
                            // if there is none, t1 stays null and that member is not drawn.
                            rs.Mosaic.GateRestrictors[rs.Mosaic.MemberNames[i]].TryGetValue(vt, out t1);

                            if (t1 != null)
                            {
                                Renderer.DAT_MosaicRestrict.Set(1);
                                Renderer.DAT_MosaicMaxGates.SetResource(t1.TextureSRV);
                                pdl.Render(prod, "<none>");
                            }
                        }
                        // Turns restriction off and restores the depth-plus-color binding for the
                        // passes that follow.
                        Renderer.DAT_MosaicRestrict.Set(0);
                        Device.ImmediateContext.OutputMerger.SetTargets(rs.control.DepthView, rtv);
                    }
                }

                //Next pass is geographic text.
                //
                Vector4 blk = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
                // blk holds opaque white and bgd opaque black; they become the text fill and
                // border colors below.
                Vector4 bgd = new Vector4(0.0f, 0.0f, 0.0f, 1.0f);
                {
                    Renderer.TXT_DrawDepth.Set(0.0f);              // <-- NOTE: 0 is highest layer, 1 is lowest layer in GURU
                    Renderer.TXT_FillColor.Set(blk);
                    Renderer.TXT_BorderColor.Set(bgd);
                    Renderer.TXT_EdgeThreshold.Set(0.0f);
                    Renderer.TXT_OutsideBorder.Set(2.0f);
                    // Clip space spans 2 units across TextureWidth pixels, so this is one pixel
                    // times the DPI scale: width 1000 at scale 1.5 gives 0.003.
                    Renderer.TXT_PtScaleX.Set((float)(Renderer.DPIScale * 2.0) / TextureWidth);
                    Renderer.TXT_PtScaleY.Set((float)(Renderer.DPIScale * 2.0) / TextureHeight);
                    Renderer.TXT_VertexOffsets.SetResource(Renderer.OpenSans.VTex.TextureSRV);
                    Renderer.TXT_TextureCoordinates.SetResource(Renderer.OpenSans.TTex.TextureSRV);
                    Renderer.TXT_SDFData.SetResource(Renderer.OpenSans.DTex.TextureSRV);
                    // Dot size is 5 pixels in clip units, scaled by DPI: 5 / 1000 * 1.5 = 0.0075.
                    Renderer.TXT_DotSizeX.Set((5.0f / TextureWidth) * (float)Renderer.DPIScale);
                    Renderer.TXT_DotSizeY.Set((5.0f / TextureHeight) * (float)Renderer.DPIScale);
                    // Restriction origin and bounds are zeroed for the geographic text passes.
                    Renderer.TXT_RestrictOriginX.Set(0);
                    Renderer.TXT_RestrictOriginY.Set(0);
                    Renderer.TXT_MinX.Set(0.0f);
                    Renderer.TXT_MaxX.Set(0.0f);
                    Renderer.TXT_MinY.Set(0.0f);
                    Renderer.TXT_MaxY.Set(0.0f);

                    // Annotations, upper GIS layers, OpenStreetMap, monitors and labels are drawn
                    // only for geographic layer types; GeoRHI gets only the LMA overlays.
                    if (dt == DatasetLayerType.GeoPPI || dt == DatasetLayerType.GeoGrid)
                    {
                        // Membership and visibility filtering are turned off before annotations so
                        // that state left from the lower GIS layers does not hide them.
                        Renderer.SHP_DisableMembership.Set(1.0f);
                        Renderer.SHP_FilterVisibility.Set(0.0f);
                        Renderer.TXT_FilterVisibility.Set(0.0f);

                        // Shapes drawn from here use 0.499, just in front of the data layer's 0.5.
                        Renderer.SHP_DrawDepth.Set(0.499f);

                        // First annotation pass; annotations are rendered again later with the
                        // second flag set and, for one alert, with the third.
                        for (int i = 0; i < Annotation.All.Count; i++)
                            Annotation.All[i].Render(rs, true, false, false);

                        // Upper GIS layers, like the lower ones, run from the last entry to the
                        // first.
                        for (int i = Geographer.LayersAbove.Count - 1; i >= 0; i--)
                        {
                            GISLayerMetadata gisl = Geographer.LayersAbove[i];

                            if (gisl.Render == false)
                                continue;

                            RenderGISLayer(gisl, Scale);
                        }

                        // OpenStreetMap lines are drawn while the depth buffer is still bound.
                        RenderOpenStreetMap(Scale);

                        // From here the geographic branch binds color only, so the remaining
                        // overlays and labels are layered by draw order rather than depth.
                        Device.ImmediateContext.OutputMerger.SetTargets(rtv);

                        //
                        //Render watches...
                        //
                        Renderer.TXT_ReductionDivisor.Set(1);
                        // ReductionDivisor is set to 1 here because RenderShapefile may have
                        // raised it for shapefile labels.
                        WatchMonitor.Draw(TextureWidth, TextureHeight, Now, rs);
                        WarningMonitor.Draw(TextureWidth, TextureHeight, Now, rs);
                        for (int i = 0; i < OverlayManager.TestOverlays.Count; i++)
                        {
                            OverlayManager.TestOverlays[i].Draw(TextureWidth, TextureHeight, Now, rs);
                        }

                        // City labels are filtered by visibility only when the viewport has PLC
                        // visibility textures, and only the first texture is used.
                        if (rs.viewport.GeoVP.VisibilityTextures_PLC != null)
                        {
                            TextureObject2D tex = rs.viewport.GeoVP.VisibilityTextures_PLC[0];
                            Renderer.TXT_FilterVisibility.Set((float)1.0);
                            Renderer.TXT_Visibility.SetResource(tex.TextureSRV);
                        }

                        // City labels come from the first placemark set and draw as one point per
                        // vertex with the geographic text technique.
                        if (App.ShowCities > 0)
                        {
                            //Set input layout and 
                            Device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                            Device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_GeographicalInputLayout;
                            Device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(Geographer.PlacemarkSets[0].LabelGeometry.VertexBuffer, Geographer.PlacemarkSets[0].LabelGeometry.VertexSize, 0));
                            Renderer.ExecuteTechnique(Renderer.TXT_RenderGeographicalText, Geographer.PlacemarkSets[0].LabelGeometry.VertexCount);
                        }

                        // Filters are cleared again so the deployment overlay and later draws are
                        // not limited by the city visibility texture.
                        Renderer.SHP_DisableMembership.Set(1.0f);
                        Renderer.SHP_FilterVisibility.Set(0.0f);
                        Renderer.TXT_FilterVisibility.Set(0.0f);

                        Deployment.DrawOverlay(rs);

                        //Draw Placemark
                        if (Placemark.Render && Placemark.PlacemarkGeometry != null)
                        {
                            //Set input layout and 
                            Device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                            Device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_GeographicalInputLayout;

                            // The placemark is drawn with visibility filtering off, regardless of
                            // the city setting above.
                            Renderer.TXT_FilterVisibility.Set((float)0.0);  //<-- NOTE THIS IS NEW!!

                            Device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(Placemark.PlacemarkGeometry.VertexBuffer, Placemark.PlacemarkGeometry.VertexSize, 0));
                            Renderer.ExecuteTechnique(Renderer.TXT_RenderGeographicalText, Placemark.PlacemarkGeometry.VertexCount);
                        }

                        //Draw ALPACAS Overlays
                        Overlay[] ooo = OverlayManager.ALPACASCellOverlays.ToArray();
                        // Overlays are drawn from an array copy taken just before this loop.
                        for (int i = 0; i < OverlayManager.ALPACASCellOverlays.Count; i++)
                        {
                            ooo[i].Draw(TextureWidth, TextureHeight, Now, rs);
                        }
                        ooo = null;

                        for (int i = 0; i < Annotation.All.Count; i++)
                            Annotation.All[i].Render(rs, false, true, false);

                        //
                        //Draw sync overlays if layers are synchronized...
                        //
                        if (rs.dataBinding != null)
                        {
                            // Each synchronized binding contributes the first layer of its
                            // selected group; only non-geographic layers that have a SyncOverlay
                            // are outlined on this map.
                            List<DataBinding> Bindings = rs.dataBinding.GetSynchronizedBindings();
                            if (Bindings.Count > 0)
                            {
                                foreach (DataBinding db in Bindings)
                                {
                                    DatasetLayerGroup dlg = db.GetSelectedDatasetLayerGroup();
                                    if (dlg == null)
                                        continue;

                                    // Groups with no selection and layers that are null are
                                    // skipped.
                                    DatasetLayer dln = dlg.GetAllLayers()[0];
                                    if (dln == null)
                                        continue;

                                    if(dln.Type != DatasetLayerType.GeoGrid && dln.Type != DatasetLayerType.GeoPPI && dln.SyncOverlay != null)
                                    {
                                        RenderSyncOverlay(dln.SyncOverlay, TextureWidth, TextureHeight, rs);
                                    }
                                }
                            }
                        }

                        //
                        //Render cloud trackers over everything.
                        //
                        WinsondMonitor.Draw(TextureWidth, TextureHeight, Now, rs);
                        // Cloud trackers, reports and local positions are drawn after the sync
                        // overlays, so they appear over them.
                        LSRMonitor.Draw(TextureWidth, TextureHeight, Now, rs);
                        LocalGNSS.Draw(TextureWidth, TextureHeight, Now, rs);

                        // Road labels need the OSM layer shown, label geometry present and a
                        // lookup frame above 0; depth is set to 0 so they use the top text depth.
                        if (App.OSM_ShowLayer > 0 && OpenStreetMap.OSM_RoadLabel != null && App.OSM_LookupDataFrame > 0)
                        {
                            Device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                            Device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_GeographicalInputLayout;
                            Renderer.TXT_FilterVisibility.Set((float)0.0);  //<-- NOTE THIS IS NEW!!
                            Renderer.TXT_DrawDepth.Set((float)0.0f);
                            Device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(OpenStreetMap.OSM_RoadLabel.VertexBuffer, OpenStreetMap.OSM_RoadLabel.VertexSize, 0));
                            Renderer.ExecuteTechnique(Renderer.TXT_RenderGeographicalText, OpenStreetMap.OSM_RoadLabel.VertexCount);
                        }

                        // Only the last annotation with non-empty AlertText receives the third
                        // render pass, so one alert is shown even when several exist.
                        var als = Annotation.All.Where(x => x.AlertText != "");
                        Annotation als1 = null;
                        if(als.Count() > 0)
                            als1 = als.Last();
                        if (als1 != null) 
                            als1.Render(rs, false, false, true);
                    }
                    else if (dt == DatasetLayerType.GeoRHI)
                    {
                        // For GeoRHI only LMA and LMA flash overlays are drawn, with color alone
                        // bound.
                        Device.ImmediateContext.OutputMerger.SetTargets(rtv);
                        for (int i = 0; i < OverlayManager.TestOverlays.Count; i++)
                        {
                            if (OverlayManager.TestOverlays[i] is LMAOverlay || OverlayManager.TestOverlays[i] is LMAFlashOverlay)
                                OverlayManager.TestOverlays[i].Draw(TextureWidth, TextureHeight, Now, rs);
                        }
                    }
                }

                //Render the tool overlay stuff
                if (Tools.Tool.SelectedTool != null)
                {
                    // The selected tool's overlay is drawn for every layer type, on whichever
                    // targets the branch above left bound.
                    Tools.Tool.SelectedTool.DrawOverlay(rs);
                }

                //
                //
                if (App.ShowDistanceScale > 0)
                {
                    // The distance scale is drawn color-only, on top of everything drawn so far.
                    Device.ImmediateContext.OutputMerger.SetTargets(rtv);
                    Vector4 blk1 = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
                    Vector4 bgd1 = new Vector4(0.0f, 0.0f, 0.0f, 1.0f);
                    Device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                    Device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_TickLayout;
                    // Tick vertices are read with an 8-byte stride.
                    Device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(Renderer.TIX_Vertices, 8, 0));

                    double scale = rs.viewport.GetScale(dt);
                    // prelim is the map distance between preferred ticks: 72 /
                    // PreferredTicksPerInch times the scale, so scale 100 at 1 tick per inch gives
                    // 7200.
                    double prelim = 1.0 / ((Viewport.PreferredTicksPerInch / 72.0) / scale);

                    // Imperial units scale prelim by 0.000621371 before the lookup, and the
                    // spacing chosen at 468 is divided by the same factor.
                    if (Viewport.UseImperialUnits)
                        prelim *= 0.000621371;

                    // imsg indexes the spacing table and also the label and background tables at
                    // 477, so all tables for one unit system must have the same length.
                    int imsg = 0;
                    if (!Viewport.UseImperialUnits)
                        imsg = Statistics.GetClosestIndex(Viewport.TickSpacings, prelim);
                    else
                        imsg = Statistics.GetClosestIndex(Viewport.ImperialTickSpacings, prelim);

                    if (!Viewport.UseImperialUnits)
                        Renderer.TXT_TickSpacing.Set((float)(Viewport.TickSpacings[imsg] / scale));
                    else
                        Renderer.TXT_TickSpacing.Set((float)(Viewport.ImperialTickSpacings[imsg] / 0.000621371 / scale));

                    Renderer.TXT_TickSize.Set(6.0f);
                    Renderer.TXT_TickWeight.Set(1.0f);
                    Renderer.TXT_TickColor.Set(blk1);
                    // The tick buffer is drawn with the fixed count Renderer.TickCount.
                    Renderer.ExecuteTechnique(Renderer.TXT_RenderTicks, Renderer.TickCount);

                    //
                    //
                    StaticLabelGeometry geo = Viewport.TickLabels[imsg];
                    // Metric label geometry is chosen first and replaced by the imperial tables
                    // when imperial units are on.
                    OverlayPrimitiveGeometry ogeo = Viewport.TickLabelBackgrounds[imsg];
                    if (Viewport.UseImperialUnits)
                    {
                        geo = Viewport.ImperialTickLabels[imsg];
                        ogeo = Viewport.ImperialTickLabelBackgrounds[imsg];
                    }
                        

                    // The label background rectangles are drawn before the label text so the text
                    // ends up on top.
                    Device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                    Device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_StaticRectInputLayout;
                    Device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(ogeo.VertexBuffer, ogeo.VertexSize, 0));
                    Renderer.ExecuteTechnique(Renderer.TXT_RenderStaticRect, ogeo.VertexCount);


                    Device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                    Device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_StaticInputLayout;
                    Device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(geo.VertexBuffer, geo.VertexSize, 0));
                    Renderer.ExecuteTechnique(Renderer.TXT_RenderStaticText, geo.VertexCount);
                }
                //
                //

                if (dl != null && dl.DatasetTitleLabel != null)
                {
                    // The dataset title overlay is drawn color-only, using DAT point scales
                    // computed the same way as the TXT ones.
                    Device.ImmediateContext.OutputMerger.SetTargets(rtv);

                    Renderer.DAT_PtScaleX.Set((float)(Renderer.DPIScale * 2.0) / TextureWidth);
                    Renderer.DAT_PtScaleY.Set((float)(Renderer.DPIScale * 2.0) / TextureHeight);

                    dl.RenderOverlay(rs.Product);
                }

                
                // When a group is selected but has no layer for the product, the surface's
                // missing-product label is drawn in red with a white border.
                if (dl == null && rs.dataBinding != null && rs.dataBinding.GetSelectedDatasetLayerGroup() != null)
                {
                    Vector4 red = new Vector4(1.0f, 0.0f, 0.0f, 1.0f);
                    Renderer.TXT_FillColor.Set(red);
                    Renderer.TXT_BorderColor.Set(blk);
                    Device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                    Device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_StaticInputLayout;
                    Device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(rs.ProductMissingLabel.VertexBuffer, rs.ProductMissingLabel.VertexSize, 0));
                    Renderer.ExecuteTechnique(Renderer.TXT_RenderStaticText, rs.ProductMissingLabel.VertexCount);
                    // Restores the text colors from the start of the text pass.
                    Renderer.TXT_FillColor.Set(blk);
                    Renderer.TXT_BorderColor.Set(bgd);
                }

                //
                //Resolve the MSAA texture to a target texture that is backed by a managed Direct3D11 resource
                //
                if (App.Renderer_MSAA > 1)
                    Device.ImmediateContext.ResolveSubresource(rs.control.MSAATexture, 0, rs.control.SharedTexture, 0, SlimDX.DXGI.Format.B8G8R8A8_UNorm);
                else
                    Device.ImmediateContext.CopyResource(rs.control.MSAATexture, rs.control.SharedTexture);

                //
                //Submit render job for this frame
                Device.ImmediateContext.End(ovr1);
                Device.ImmediateContext.End(t);
                
                // The query set is tied to the surface's frame daemon, which can later read the
                // queries that this method does not wait on.
                LastFrameQuery = new FrameQuerySet(rs.FrameDaemon, t, ov, ovr1);
                // Flush submits the queued commands to the GPU without blocking.
                Device.ImmediateContext.Flush();
                
                //Do not wait for GPU operation to finish here
                //

                return LastFrameQuery;
            }
        }
        /// <summary>
        /// Outlines a sync overlay in two passes over the same lines: a wide black stroke, then a
        /// narrower white stroke drawn over it.
        /// </summary>
        private void RenderSyncOverlay(GISGeometry geometry, float WindowWidth, float WindowHeight, RenderSurface rs)
        {
            // Membership and visibility filtering are off, and depth 0 puts the outline at the top
            // layer.
            Renderer.SHP_DisableMembership.Set(1.0f);
            Renderer.SHP_FilterVisibility.Set(0.0f);
            Renderer.SHP_DrawDepth.Set(0);
            float ThicknessFG = 1.5f;
            Renderer.SHP_SelectedIndex.Set(-1);
            Renderer.SHP_CurrentTime.Set(0);
            Renderer.SHP_A.Set(1);
            Renderer.SHP_R.Set(0);
            Renderer.SHP_G.Set(0);
            Renderer.SHP_B.Set(0);

            // The black pass is two units wider than the white one: at width 1000 and DPI scale 1,
            // the half widths are 0.0035 and then 0.0015.
            Renderer.SHP_XHalfLineWidth.Set(((ThicknessFG + 2.0f) / WindowWidth) * (float)Renderer.DPIScale);
            Renderer.SHP_YHalfLineWidth.Set(((ThicknessFG + 2.0f) / WindowHeight) * (float)Renderer.DPIScale);
            
            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.LineList;
            Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(geometry.VertexBuffer, geometry.VertexSize, 0));
            // The index buffer is bound only here; the white pass reuses it.
            Renderer.device.ImmediateContext.InputAssembler.SetIndexBuffer(geometry.IndexBuffer, geometry.IndexBufferFormat, 0);

            // A line list uses two indices per line, so PrimitiveCount lines need twice as many
            // indices.
            Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLines, geometry.PrimitiveCount * 2);

            //
            Renderer.SHP_SelectedIndex.Set(-1);
            Renderer.SHP_CurrentTime.Set(0);
            Renderer.SHP_A.Set(1);
            Renderer.SHP_R.Set(1);
            Renderer.SHP_G.Set(1);
            Renderer.SHP_B.Set(1);

            // The second pass changes only the color and width; the geometry is bound again and
            // drawn with the same index count.
            Renderer.SHP_XHalfLineWidth.Set((ThicknessFG / WindowWidth) * (float)Renderer.DPIScale);
            Renderer.SHP_YHalfLineWidth.Set((ThicknessFG / WindowHeight) * (float)Renderer.DPIScale);


            Renderer.device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout;
            Renderer.device.ImmediateContext.InputAssembler.PrimitiveTopology = SlimDX.Direct3D11.PrimitiveTopology.LineList;
            Renderer.device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(geometry.VertexBuffer, geometry.VertexSize, 0));

            Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLines, geometry.PrimitiveCount * 2);
        }
        /// <summary>
        /// Render a shapefile to a texture...
        /// </summary>
        /// <param name="sm"></param>
        private void RenderShapefile(ShapefileMetadata sm, double Scale)
        {
            // Shapefiles without vertex geometry draw nothing, including their labels.
            if (sm.Vertices == null)
                return;

            // Every feature layer draws the same shapefile geometry; only the membership texture,
            // colors, widths and depths change, and the last feature layer is drawn first.
            for (int j = sm.FeatureLayers.Count - 1; j >= 0; j--)
            {
                FeatureLayerMetadata fm = sm.FeatureLayers[j];

                // && binds tighter than ||, so a layer is skipped when it is null, when MinScale >
                // 0 and Scale exceeds it, when MaxScale > 0 and Scale is below it, or when
                // rendering is off; MinScale 50000 at Scale 100000 skips, and a bound of 0 is
                // ignored.
                if (fm == null || fm.MinScale < Scale && fm.MinScale > 0 || fm.MaxScale > Scale && fm.MaxScale > 0 || fm.Render == false)
                    continue;


                // Membership filtering is enabled for this feature layer's geometry and turned off
                // again before labels.
                Renderer.SHP_DisableMembership.Set(0.0f);
                Renderer.SHP_Membership.SetResource(fm.MembershipTexture.TextureSRV);

                //
                // Draw foreground...
                if (fm.EnableFG)
                {
                    // The foreground uses the layer's depth; the background adds one
                    // ComponentSeparation and the fill adds two, so a depth of 0.3 with a
                    // separation of 0.001 gives 0.3, 0.301 and 0.302.
                    Renderer.SHP_DrawDepth.Set(fm.DrawDepth);
                    Renderer.SHP_SelectedIndex.Set(-1);
                    Renderer.SHP_A.Set(fm.ForeColor.A / 255.0f);
                    Renderer.SHP_R.Set(fm.ForeColor.R / 255.0f);
                    Renderer.SHP_G.Set(fm.ForeColor.G / 255.0f);
                    Renderer.SHP_B.Set(fm.ForeColor.B / 255.0f);
                    // Half widths are thickness in pixels over texture size times DPI: a thickness
                    // of 2 at width 1000 and DPI scale 1 gives 0.002.
                    Renderer.SHP_XHalfLineWidth.Set(((float)fm.ThicknessFG / TextureWidth) * (float)Renderer.DPIScale);
                    Renderer.SHP_YHalfLineWidth.Set(((float)fm.ThicknessFG / TextureHeight) * (float)Renderer.DPIScale);

                    Device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout;
                    Device.ImmediateContext.InputAssembler.PrimitiveTopology = sm.Vertices.PrimitiveTopology;
                    Device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(sm.Vertices.VertexBuffer, sm.Vertices.VertexSize, 0));
                    Device.ImmediateContext.InputAssembler.SetIndexBuffer(sm.Vertices.IndexBuffer, sm.Vertices.IndexBufferFormat, 0);

                    // Point shapefiles draw PrimitiveCount vertices without indices; any other
                    // topology is drawn as indexed lines with two indices per primitive.
                    switch (sm.Vertices.PrimitiveTopology)
                    {
                        case SlimDX.Direct3D11.PrimitiveTopology.PointList:
                            Renderer.ExecuteTechnique(Renderer.SHP_RenderPoints2D, sm.Vertices.PrimitiveCount);
                            break;

                        default:
                            Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLines, sm.Vertices.PrimitiveCount * 2);
                            break;
                    }
                }

                //
                //Draw background...
                if (fm.EnableBG)
                {
                    // The background uses the same geometry as the foreground, with its own color
                    // and thickness.
                    Renderer.SHP_DrawDepth.Set(fm.DrawDepth + Geographer.ComponentSeparation);
                    Renderer.SHP_SelectedIndex.Set(-1);
                    Renderer.SHP_A.Set(fm.BgndColor.A / 255.0f);
                    Renderer.SHP_R.Set(fm.BgndColor.R / 255.0f);
                    Renderer.SHP_G.Set(fm.BgndColor.G / 255.0f);
                    Renderer.SHP_B.Set(fm.BgndColor.B / 255.0f);
                    Renderer.SHP_XHalfLineWidth.Set(((float)fm.ThicknessBG / TextureWidth) * (float)Renderer.DPIScale);
                    Renderer.SHP_YHalfLineWidth.Set(((float)fm.ThicknessBG / TextureHeight) * (float)Renderer.DPIScale);

                    Device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout;
                    Device.ImmediateContext.InputAssembler.PrimitiveTopology = sm.Vertices.PrimitiveTopology;
                    Device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(sm.Vertices.VertexBuffer, sm.Vertices.VertexSize, 0));
                    Device.ImmediateContext.InputAssembler.SetIndexBuffer(sm.Vertices.IndexBuffer, sm.Vertices.IndexBufferFormat, 0);

                    //Draw the fill & border...
                    switch (sm.Vertices.PrimitiveTopology)
                    {
                        case SlimDX.Direct3D11.PrimitiveTopology.PointList:
                            Renderer.ExecuteTechnique(Renderer.SHP_RenderPoints2D, sm.Vertices.PrimitiveCount);
                            break;

                        default:
                            Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLines, sm.Vertices.PrimitiveCount * 2);
                            break;
                    }
                }

                // The fill uses the separate Fill geometry and draws three indices per triangle.
                if (fm.EnableFill && sm.Fill != null)
                {
                    Renderer.SHP_DrawDepth.Set(fm.DrawDepth + Geographer.ComponentSeparation * 2);
                    Renderer.SHP_SelectedIndex.Set(-1);
                    Renderer.SHP_A.Set(fm.FillColor.A / 255.0f);
                    Renderer.SHP_R.Set(fm.FillColor.R / 255.0f);
                    Renderer.SHP_G.Set(fm.FillColor.G / 255.0f);
                    Renderer.SHP_B.Set(fm.FillColor.B / 255.0f);

                    if (sm.Fill == null) continue;

                    Device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayout;
                    Device.ImmediateContext.InputAssembler.PrimitiveTopology = sm.Fill.PrimitiveTopology;
                    Device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(sm.Fill.VertexBuffer, sm.Fill.VertexSize, 0));
                    Device.ImmediateContext.InputAssembler.SetIndexBuffer(sm.Fill.IndexBuffer, sm.Fill.IndexBufferFormat, 0);
                    Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderFill, sm.Fill.PrimitiveCount * 3);
                }

                //
                //Draw labels...
                //
                if(sm.Labels != null)
                {
                    // Labels are drawn with membership and visibility filtering off.
                    Renderer.SHP_DisableMembership.Set(1.0f);
                    Renderer.SHP_FilterVisibility.Set(0.0f);
                    Renderer.TXT_FilterVisibility.Set(0.0f);

                    //Draw the text...
                    //
                    Renderer.TXT_ReductionDivisor.Set(Math.Max(1,(int)(Scale / 2000.0)));
                    

                    // Labels are drawn with color alone bound, then the depth-plus-color binding
                    // that Render uses for GIS layers is restored.
                    Device.ImmediateContext.OutputMerger.SetTargets(rs.control.MSAAView);
                    Device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.PointList;
                    Device.ImmediateContext.InputAssembler.InputLayout = Renderer.TXT_GeographicalInputLayout;
                    Device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(sm.Labels.VertexBuffer, sm.Labels.VertexSize, 0));
                    Renderer.ExecuteTechnique(Renderer.TXT_RenderGeographicalText, sm.Labels.VertexCount);
                    Device.ImmediateContext.OutputMerger.SetTargets(rs.control.DepthView, rs.control.MSAAView);
                }

            }
        }
        /// <summary>
        /// Render a GIS layer...
        /// </summary>
        /// <param name="gisl"></param>
        private void RenderGISLayer(GISLayerMetadata gisl, double Scale)
        {
            // Shapefiles are drawn from the last to the first, so entry 0 ends up on top among
            // this layer's shapefiles.
            for (int i = gisl.SHPMetadata.Count - 1; i >= 0; i--)
            {
                ShapefileMetadata sm = gisl.SHPMetadata[i];
                // Shapefiles without geometry or with rendering off are skipped before any
                // visibility state is set.
                if (sm.Vertices == null || sm.Render == false)
                    continue;

                // A shapefile is visibility-filtered only when the viewport has visibility
                // textures and one of them is stored under its name; otherwise filtering is off
                // for it.
                if(rs.viewport.GeoVP.VisibilityTextures_SHP != null)
                {
                    TextureObject2D tex;
                    bool pres = rs.viewport.GeoVP.VisibilityTextures_SHP.TryGetValue(sm.Name, out tex);

                    if (pres)
                    {
                        Renderer.SHP_FilterVisibility.Set((float)1.0);
                        Renderer.SHP_Visibility.SetResource(tex.TextureSRV);
                    }
                    else
                    {
                        Renderer.SHP_FilterVisibility.Set((float)0.0);
                    }
                }
                else
                {
                    Renderer.SHP_FilterVisibility.Set(0.0f);
                }

                if (sm != null && sm.Vertices != null)
                    RenderShapefile(sm, Scale);
            }
        }
        /// <summary>
        /// Render OpenStreetMap layer (in top position)...
        /// </summary>
        private void RenderOpenStreetMap(double Scale)
        {
            // Nothing is drawn unless OpenStreetMap geometry and style exist and the layer is
            // enabled.
            if (OpenStreetMap.geometry == null || OpenStreetMap.style == null || App.OSM_ShowLayer == 0)
                return;

            // The styled technique gets the texture size, DPI scale and geographic scale
            // denominator to size lines from the style texture.
            Renderer.SHP_TextureWidth.Set((float)TextureWidth);
            Renderer.SHP_TextureHeight.Set((float)TextureHeight);
            Renderer.SHP_DPIScale.Set((float)Renderer.DPIScale);
            Renderer.SHP_GeographicScale.Set((float)rs.viewport.GeoVP.GetScaleDenominator());
            // A road is highlighted only while a lookup frame is active; -1 means no road is
            // selected.
            if(App.OSM_LookupDataFrame > 0)
                Renderer.SHP_SelectedIndex.Set(OpenStreetMap.OSM_SelectedRoad);
            else
                Renderer.SHP_SelectedIndex.Set(-1);
            Renderer.SHP_StyleData.SetResource(OpenStreetMap.style.TextureSRV);


            Device.ImmediateContext.InputAssembler.InputLayout = Renderer.SHP_InputLayoutStyled;
            Device.ImmediateContext.InputAssembler.PrimitiveTopology = OpenStreetMap.geometry.PrimitiveTopology;
            Device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(OpenStreetMap.geometry.VertexBuffer, OpenStreetMap.geometry.VertexSize, 0));
            Device.ImmediateContext.InputAssembler.SetIndexBuffer(OpenStreetMap.geometry.IndexBuffer, OpenStreetMap.geometry.IndexBufferFormat, 0);

            // Styled lines are indexed line lists, so two indices are drawn per primitive.
            Renderer.ExecuteTechniqueIndexed(Renderer.SHP_RenderLinesStyled, OpenStreetMap.geometry.PrimitiveCount * 2);
        }
        /// <summary>
        /// Setup the blend state
        /// </summary>
        /// <param name="AlignState"></param>
        private void SetupBlend(bool AlignState)
        {
            // Binds the alpha blend state built in the constructor to the output merger.
            Renderer.device.ImmediateContext.OutputMerger.BlendState = bs_pre;
        }
        #endregion

        #region Memory Management
        /// <summary>
        /// Defers to the base class cleanup.
        /// </summary>
        protected override void DisposeManaged()
        {
            base.DisposeManaged();
        }
        #endregion
    }
}
