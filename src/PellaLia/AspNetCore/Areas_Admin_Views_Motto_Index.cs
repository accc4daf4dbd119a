/*
 * Renders the admin page for editing the site's motto: a title and description bound to Vue
 * fields, a drag-sortable table of detail entries, and one modal with a TinyMCE editor used both
 * to add and to edit a detail. ExecuteAsync writes the markup as literal chunks, then registers a
 * Scripts section whose inline script seeds the Vue data from the server. The detail list comes
 * raw from ViewBag, and the model's MottoTitle and MottoDescription come as JSON. After load, each
 * change is posted with axios to a motto API endpoint, and the local Vue state changes only when
 * the response has HTTP status 200 and isSuccess set. The Json and Html helpers used for seeding
 * are injected properties.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Areas_Admin_Views_Motto_Index), @"mvc.1.0.view", @"/Areas/Admin/Views/Motto/Index.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    /// <summary>
    /// Each attribute records a SHA1 checksum of one Razor source, the view itself and the area's
    /// imports file, naming the source texts this class corresponds to.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"01640464892873277a7360f1a70d4de04d98d6c2", @"/Areas/Admin/Views/Motto/Index.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b1499fb62db543781d4838b54460cabb112be8e7", @"/Areas/Admin/Views/_ViewImports.cshtml")]
    public class Areas_Admin_Views_Motto_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<PellaLia.Models.WebInfomation>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page body straight into the output. The async signature is required by
        /// RazorPage, and warning 1998 is suppressed because nothing here or in the section lambda
        /// is awaited.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The title is stored in ViewData before any output, so a layout rendered after this
            // body can read it.
            ViewData["Title"] = "Motto";
            // The inputs bind to motto_title and motto_description with v-model, so Save's
            // update() posts whatever is currently typed, with no checks on the client.
            WriteLiteral(@"<section class=""content-header"">
    <div class=""container-fluid"">
        <div class=""row mb-2"">
            <div class=""col-sm-6"">
                <h1>Motto</h1>
            </div>
        </div>
    </div><!-- /.container-fluid -->
</section>

<section class=""content"">
    <div class=""container-fluid"">
        <div class=""row"">
            <div class=""col-12"">
                <div class=""card"">
                    <div class=""card-header"">
                        <h3 class=""card-title"">Motto</h3>
                    </div>
                    <!-- /.card-header -->
                    <div class=""card-body table-responsive"">
                        <strong>Title</strong>
                        <div>
                            <small>*(i)* : chữ i , </small>
                            <small>[can] : ký tự có nền đỏ</small>
                        </div>
                        <input type=""text"" class=""form-control"" placeholder=""Motto title"" v-model=""motto_title"" />
                        <br />
                        <strong>Description</strong>
                        <textarea class=""form-control"" v-model=""motto_description"" rows=""5""></textarea>
                    </div>
                    <div class=""text-right card-footer"">
                        <button ");
            // The tbody is rendered as the vuedraggable component bound to details, so dragging
            // reorders that array in place. Its end event only reveals the Update sort button, and
            // nothing reaches the server until update_sort() runs.
            WriteLiteral(@"@click=""update()"" class=""btn btn-primary"">Save</button>
                    </div>
                    <!-- /.card-body -->
                </div>
                <!-- /.card -->
            </div>
            <div class=""col-12"">
                <div class=""card"">
                    <div class=""card-header d-flex align-items-center"">
                        <h3 class=""card-title"">Motto Detail</h3>&nbsp; &nbsp; &nbsp;
                        <button v-on:click=""show_modal_add_detail()"" class=""btn btn-sm btn-info"">Add Detail</button>
                    </div>
                    <!-- /.card-header -->
                    <div class=""card-body table-responsive p-0"">
                        <table class=""table table-bordered"">
                            <thead>
                                <tr>
                                    <th>Description</th>
                                    <th>#</th>
                                </tr>
                            </thead>
                            <tbody is=""draggable"" :list=""details"" tag=""tbody"" v-on:end=""sh");
            // Rows are keyed by array index, so after a drag Vue matches rows by position. v-html
            // renders each Description as HTML, which is the form TinyMCE's getContent returns.
            WriteLiteral(@"ow_update_sort_button=true"">
                                <tr v-for=""(i,index) in details"" v-bind:key=""index"" v-bind:element=""'tbody'"">
                                    <td><p v-html=""i.Description""></p></td>
                                    <td style=""min-width:120px"">
                                        <button class=""btn btn-xs btn-primary"" ");
            // Edit passes the row object itself, so save_detail can write the new Description into
            // that same object and the row redraws without a reload.
            WriteLiteral(@"@click=""edit_detail(i)"">Edit</button>
                                        <button class=""btn btn-xs btn-danger"" ");
            // Delete passes only the Id. After the server confirms, delete_detail finds the row
            // again by that Id.
            WriteLiteral(@"@click=""delete_detail(i.Id)"">Delete</button>
                                    </td>
                                </tr>
                            </tbody>
                        </table>
                        <div class=""card-header"">
                            <small>Kéo thả để sắp xếp dữ liệu</small>
                            <button class=""btn btn-sm btn-info"" v-on:click=""update_sort()"" v-show=""show_update_sort_button"">Update sort</button>
                        </div>
                    </div>
                    <!-- /.card-body -->
                </div>
                <!-- /.card -->
            </div>
        </div>
        <!-- /.row -->
    </div><!-- /.container-fluid -->
</section>

<div id=""modal-add-detail"" class=""modal"" tabindex=""-1"" role=""dialog"">
    <div class=""modal-dialog"" role=""document"">
        <div class=""modal-content"">
            <div class=""modal-header"">
                <h5 class=""modal-title"">Add</h5>
                <button type=""button"" class=""close"" data-d");
            // One modal serves both add and edit. The choice is made by editing_detail at save
            // time, and the opener methods swap the title text. The new_detail_text textarea is
            // replaced by a TinyMCE editor on mount, so its content is read and written through
            // tinymce.get and not through the textarea's value.
            WriteLiteral(@"ismiss=""modal"" aria-label=""Close"">
                    <span aria-hidden=""true"">&times;</span>
                </button>
            </div>
            <div class=""modal-body"">
                <textarea id=""new_detail_text"" class=""form-control"" style=""margin:10px;""></textarea>
            </div>
            <div class=""modal-footer"">
                <button ");
            // save_detail is bound without parentheses, so Vue passes the click event as its
            // argument, and the method ignores it.
            WriteLiteral(@"@click=""save_detail"" type=""button"" class=""btn btn-primary"">Save changes</button>
                <button type=""button"" class=""btn btn-secondary"" data-dismiss=""modal"">Close</button>
            </div>
        </div>
    </div>
</div>
");
            // The section is emitted where the layout renders Scripts. Its script uses the globals
            // Vue, axios, tinymce, jQuery with the modal plugin, toastr and ShowLoading, so those
            // must be loaded before this point.
            DefineSection("Scripts", async() => {
                // SortableJS is loaded before the Vue.Draggable bundle because that component is
                // built on it. setTinyMce fixes the height at 200px, offers only bold and font
                // size tools, and sets the body font size in pixels. For example,
                // setTinyMce('#new_detail_text', 20) gives the CSS body {font-size:20px;}.
                WriteLiteral(@"
    <script src=""//cdn.jsdelivr.net/npm/sortablejs@1.8.4/Sortable.min.js""></script>
    <script src=""//cdnjs.cloudflare.com/ajax/libs/Vue.Draggable/2.20.0/vuedraggable.umd.min.js""></script>
    <script>
        function setTinyMce(selector, fontSize) {
            tinymce.init({
                selector: selector,
                height: 200,
                menubar: false,
                toolbar: 'bold | fontsizeselect',
                fontsize_formats: ""14px 16px 18px 20px"",
                content_style: '");
                // The content_style value is joined by JavaScript string concatenation at run
                // time, so fontSize lands inside the CSS rule that follows the font import.
                WriteLiteral(@"@import url(""https://fonts.googleapis.com/css2?family=Montserrat:wght@400;700&display=swap""); body {font-size:' + fontSize+'px;  }'
            });
        }
        var app = new Vue({
            el: ""#app"",
            data() {
                return {
                    show_update_sort_button: false,
                    details:  ");
#nullable restore
#line 107 "C:\Users\developer\source\repos\PellaLia\PellaLia\Areas\Admin\Views\Motto\Index.cshtml"
                         // The detail list is written into the script as a literal with Html.Raw
                         // and no encoding, so ViewBag.details must already hold JSON array text.
                         // Its items need Id and Description, the property names the table and the
                         // methods read.
                         Write(Html.Raw(ViewBag.details));

#line default
#line hidden
#nullable disable
                // editing_detail starts as null, which makes Save add a new detail until
                // edit_detail points it at an existing row.
                WriteLiteral(",\n                    editing_detail: null,\n                    motto_title : ");
#nullable restore
#line 109 "C:\Users\developer\source\repos\PellaLia\PellaLia\Areas\Admin\Views\Motto\Index.cshtml"
                              // Json.Serialize writes the title as a quoted and escaped JSON
                              // value, so any text becomes a valid JavaScript literal, and a null
                              // title becomes null.
                              Write(Json.Serialize(Model.MottoTitle));

#line default
#line hidden
#nullable disable
                // The description is seeded the same way, so both fields start with the stored
                // values and update() sends them back under the names mottoTitle and
                // mottoDescription.
                WriteLiteral(",\n                    motto_description : ");
#nullable restore
#line 110 "C:\Users\developer\source\repos\PellaLia\PellaLia\Areas\Admin\Views\Motto\Index.cshtml"
                                    Write(Json.Serialize(Model.MottoDescription));

#line default
#line hidden
#nullable disable
                // When editing_detail is set, save_detail posts its Id with the new HTML and
                // writes the HTML into that row on success. Otherwise it posts only the
                // Description, takes the new Id from res.data.data and unshifts the item, so it
                // appears first until the page reloads. delete_detail matches the Id with loose
                // equality, so a numeric id still matches a string Id. update_sort sends 1-based
                // positions: details [A(Id 7), B(Id 3)] become [{index:1,id:7},{index:2,id:3}]. In
                // every method, ShowLoading(false) runs on each success, failure and
                // rejected-request path.
                WriteLiteral(@"
                }
            },
            mounted() {
                setTinyMce('#new_detail_text', 20);
            },
            methods: {
                show_modal_add_detail() {
                    this.editing_detail = null;
                    tinymce.get(""new_detail_text"").setContent('');
                    $('.modal-title').text('Add');
                    $('#modal-add-detail').modal('show');
                },
                update() {
                    ShowLoading(true);
                    var vm = this;
                    axios.post(""/api/motto/update"", {
                        mottoTitle: vm.motto_title,
                        mottoDescription: vm.motto_description
                    }).then(function (res) {
                        try {
                            ShowLoading(false);
                            if (res.status == 200) {
                                if (res.data.isSuccess) {
                                    toastr.success('Data has been saved successfully.');
                                } else {
                                    toastr.error(res.data.message);
                                }
                            }
                        } catch {
                            toastr.success('Data has been saved successfully.');
                            window.location.reload();
                        }
                    }).catch(function (err) {
                        ShowLoading(false);
                        toastr.error('Sorry, your request could not be processed.');
                    });
                },
                save_detail() {
                    ShowLoading(true);
                    var myContent = tinymce.get(""new_detail_text"").getContent();
                    if (this.editing_detail != null) {
                        var vm = this;
                        var updateDetail = {
                            Id: vm.editing_detail.Id,
                            Description: myContent
                        };
                        axios.post(""/api/motto/update_detail"", updateDetail).then(function (res) {
                            if (res.status == 200) {
                                if (res.data.isSuccess) {
                                    vm.editing_detail.Description = myContent;
                                    $('#modal-add-detail').modal('hide');
                                    ShowLoading(false);
                                    toastr.success('Data has been saved successfully.');
                                } else {
                                    ShowLoading(false);
                                    toastr.error(res.data.message);
                                }
                            }
                        }).catch(function (err) {
                            ShowLoading(false);
                            toastr.error('Sorry, your request could not be processed.');
                        });
                    } else {
                        var detail = {
                            Description: myContent
                        };
                        var vm = this;
                        axios.post(""/api/motto/add_detail"", detail).then(function (res) {
                            if (res.status == 200) {
                                if (res.data.isSuccess == true) {
                                    detail.Id = res.data.data;
                                    vm.details.unshift(detail);
                                    $('#modal-add-detail').modal('hide');
                                    ShowLoading(false);
                                    toastr.success('Data has been saved successfully.');
                                } else {
                                    ShowLoading(false);
                                    toastr.error(res.data.message);
                                }
                            }
                        }).catch(function (error) {
                            if (error.response && error.response.status == 401) {
                                ShowLoading(false);
                                toastr.error('Sorry, your reuquest could not be processed. Unauthorized');
                            } else {
                                ShowLoading(false);
                                toastr.error('Sorry, your request could not be processed.');
                            }
                        });
                    }
                },
                edit_detail(detail) {
                    this.editing_detail = detail;
                    tinymce.get(""new_detail_text"").setContent(detail.Description);
                    $('.modal-title').text('Edit');
                    $('#modal-add-detail').modal('show');
                },
                delete_detail(id) {
                    if (confirm(""are you sure to delete this detail?"")) {
                        ShowLoading(true);
                        var vm = this;
                        axios.post(""/api/motto/delete/"" + id).then(function (res) {
                            if (res.status == 200) {
                                if (res.data.isSuccess) {
                                    var item = vm.details.filter(function (e) { return e.Id == id })[0];
                                    vm.details.splice(vm.details.indexOf(item), 1);
                                    ShowLoading(false);
                                    toastr.success('Data has been saved successfully.');
                                } else {
                                    ShowLoading(false);
                                    toastr.error(res.data.message);
                                }
                            }
                        }).catch(function (err) {
                            ShowLoading(false);
                            toastr.error('Sorry, your request could not be processed.');
                        });
                    }
                },
                update_sort() {
                    ShowLoading(true);
                    var data = [];
                    for (var i = 0; i < this.details.length; i++) {
                        data.push({
                            index: (i + 1),
                            id: this.details[i].Id
                        });
                    }
                    axios.post(""/api/motto/sort"", data).then(function (res) {
                        ShowLoading(false);
                        if (res.status == 200) {
                            if (res.data.isSuccess) {
                                toastr.success('Data has been saved successfully.');
                            } else {
                                toastr.error(res.data.message);
                            }
                        }
                    }).catch(function (error) {
                        ShowLoading(false);
                        toastr.error('Sorry, your request could not be processed.');
                    });;
                }
            }
        });
    </script>
");
            }
            );
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by the Razor page activator when the view is created. The private setter leaves that
        /// injection as the only source of the value.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Injected the same way as the other helpers, for building URLs from routes.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        /// <summary>
        /// Injected helper for invoking view components from the page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// Used to turn MottoTitle and MottoDescription into JavaScript literals inside the Scripts
        /// section.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to the page's WebInfomation model. Here it is used only for Raw, which writes
        /// ViewBag.details without HTML encoding.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<PellaLia.Models.WebInfomation> Html { get; private set; }
    }
}
#pragma warning restore 1591
