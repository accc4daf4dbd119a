#pragma warning disable 1998
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Areas_Admin_Views_Commitment_Index), @"mvc.1.0.view", @"/Areas/Admin/Views/Commitment/Index.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line (4,1)-(5,1) "/Areas/Admin/Views/Commitment/Index.cshtml"
using PellaLia.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line (1,1)-(3,1) "/Areas/Admin/Views/_ViewImports.cshtml"
using PellaLia;

#line default
#line hidden
#nullable disable
#nullable restore
#line (1,1)-(2,1) "/Areas/Admin/Views/_ViewImports.cshtml"
using PellaLia.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line (3,1)-(4,1) "/Areas/Admin/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (1,10)-(1,23) "/Areas/Admin/Views/Commitment/Index.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (2,10)-(2,27) "/Areas/Admin/Views/Commitment/Index.cshtml"

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"e195780cfbae1b55d80190b3dc3b2f67d99fbc14", @"/Areas/Admin/Views/Commitment/Index.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b1499fb62db543781d4838b54460cabb112be8e7", @"/Areas/Admin/Views/_ViewImports.cshtml")]
    #nullable restore
    public class Areas_Admin_Views_Commitment_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// This page has no model. mounted fetches the list from GET /api/commitment, and all
        /// saving is done from the browser.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line (7,2)-(9,1) "/Areas/Admin/Views/Commitment/Index.cshtml"

    ViewData["Title"] = "Commitments";

#line default
#line hidden
#nullable disable
#nullable restore
#line (132,6)-(220,3) "/Areas/Admin/Views/Commitment/Index.cshtml"
  
    // The file input is stretched over the whole image button and made transparent, so a click
    // anywhere on the button opens the file picker. The overflow rule keeps the input within the
    // button.
    DefineSection("styles", async() => {
        WriteLiteral(@"
    <style>
        #modal-add-detail .left-line {
            margin-bottom: 10px;
        }

        .btn-picker-image {
            position: relative;
            overflow: hidden;
        }

            .btn-picker-image input {
                position: absolute;
                top: 0;
                left: 0;
                bottom: 0;
                right: 0;
                opacity: 0;
            }

        li.active {
            border: 1px solid red;
        }
    </style>
");
    }
    );

#line default
#line hidden
#nullable disable
            // The Vue directives below only take effect inside the #app element that the Vue
            // instance mounts on.
            WriteLiteral(@"<section class=""content-header"">
    <div class=""container-fluid"">
        <div class=""row mb-2"">
            <div class=""col-sm-6"">
                <h1>Commitment</h1>
            </div>
        </div>
    </div><!-- /.container-fluid -->
</section>

<section class=""content"">
    <div class=""container-fluid"">
        <div class=""row"">
            <div class=""col-12"">
                <div class=""card"">
                    <div class=""card-header d-flex align-items-center"">
                        <button v-on:click=""show_modal_add_detail()"" class=""btn btn-sm btn-info"">Add</button>
                    </div>
                    <!-- /.card-header -->
                    <div class=""card-body table-responsive p-0"">
                        <table class=""table table-bordered"">
                            <thead>
                                <tr>
                                    <th>STT</th>
                                    <th>Line</th>
                                    <th>Image</th>
           ");
            // STT shows index+1, the row's current position in the array. The numbers therefore
            // change as rows are dragged; they do not come from stored data.
            WriteLiteral(@"                         <th>Description</th>
                                    <th>#</th>
                                </tr>
                            </thead>
                            <tbody is=""draggable"" :list=""data"" tag=""tbody"" v-on:end=""show_update_sort_button=true"">
                                <tr v-for=""(item,index) in data"" v-bind:key=""index"" v-bind:element=""'tbody'"">
                                    <td>{{(index+1)}}</td>
                                    <td>
                                        <div>{{item.line1}}</div>
                                        <div>{{item.line2}}</div>
                                        <div>{{item.line3}}</div>
                                    </td>
                                    <td>
                                        <img v-bind:src=""'/images/commitment/'+item.image"" style=""max-width:100px;max-height:100px"" />
                                    </td>
                                    <td><p v-html=""item.description""></p></td>
                                 ");
            // Edit gives the row to edit_detail, which works on a deep copy. Delete passes only
            // the id.
            WriteLiteral(@"   <td style=""min-width:120px;"">
                                        <button class=""btn btn-xs btn-primary"" @click=""edit_detail(item)"">Edit</button>
                                        <button class=""btn btn-xs btn-danger"" @click=""delete_detail(item.id)"">Delete</button>
                                    </td>
                                </tr>
                            </tbody>
                        </table>
                    </div>
                    <!-- /.card-body -->
                    <div class=""card-header"">
                        <small>Kéo thả để sắp xếp dữ liệu</small>
                        <button class=""btn btn-sm btn-info"" v-on:click=""update_sort()"" v-show=""show_update_sort_button"">Update sort</button>
                    </div>
                </div>
                <!-- /.card -->
            </div>
        </div>
        <!-- /.row -->
    </div><!-- /.container-fluid -->
</section>

<div id=""modal-add-detail"" class=""modal"" tabindex=""-1"" role=""dialog"">
    <div class=""moda");
            // The three radios share one name and bind to hightLightLine, so at most one line is
            // marked. v-model takes the value attribute, so the stored value is the string "1",
            // "2" or "3".
            WriteLiteral(@"l-dialog modal-lg"" role=""document"">
        <div class=""modal-content"">
            <div class=""modal-header"">
                <h5 class=""modal-title"">Add Commitment</h5>
                <button type=""button"" class=""close"" data-dismiss=""modal"" aria-label=""Close"">
                    <span aria-hidden=""true"">&times;</span>
                </button>
            </div>
            <div class=""modal-body"">
                <div class=""container"">
                    <div class=""row"">
                        <div class=""col-6"">
                            <div class=""d-flex align-items-center left-line"">
                                <label class=""form-check-label"" for=""checkbox1"">Active</label>
                                &nbsp;&nbsp;
                                <input id=""checkbox1"" type=""radio"" name=""checkbox2"" value=""1"" v-model=""new_commitment.hightLightLine"" />
                                &nbsp;&nbsp;
                                <input type=""text"" class=""form-control"" v-model=""new_commitment.line1"" />
            ");
            WriteLiteral(@"                </div>
                            <div class=""d-flex align-items-center left-line"">
                                <label class=""form-check-label"" for=""checkbox2"">Active</label>
                                &nbsp;&nbsp;
                                <input id=""checkbox2"" type=""radio"" name=""checkbox2"" value=""2"" v-model=""new_commitment.hightLightLine"" />
                                &nbsp;&nbsp;
                                <input type=""text"" class=""form-control"" v-model=""new_commitment.line2"" />
                            </div>
                            <div class=""d-flex align-items-center left-line"">
                                <label class=""form-check-label"" for=""checkbox3"">Active</label>
                                &nbsp;&nbsp;
                                <input id=""checkbox3"" type=""radio"" name=""checkbox2"" value=""3"" v-model=""new_commitment.hightLightLine"" />
                                &nbsp;&nbsp;
                                <input type=""text""");
            // The description is a plain textarea bound with v-model; this page attaches no
            // rich-text editor.
            WriteLiteral(@" class=""form-control"" v-model=""new_commitment.line3"" />
                            </div>
                        </div>
                        <div class=""col-6"">
                            <textarea class=""form-control"" v-model=""new_commitment.description"" rows=""5""></textarea>
                        </div>
                        <div class=""col-6"">
                            <div class=""card"">
                                <div class=""card-header"">
                                    <div class=""btn btn-primary btn-picker-image"">
                                        <span>Image <span class=""text-danger"">*</span></span>
                                        <input id=""avatarInput"" ref=""avatarInput"" @change=""avatar_picked"" type=""file"" accept='image/*'>
                                    </div>
                                </div>
                                <div class=""card-body"" v-if=""avatar!=null"">
                                    <img v-bind:src=""avata");
            // avatar.url is either an object URL for a newly picked file or the stored image path
            // when editing.
            WriteLiteral(@"r.url"" style=""max-height:200px; max-width:200px"" />
                                </div>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
            <div class=""modal-footer"">
                <button @click=""save_detail"" type=""button"" class=""btn btn-primary"">Save changes</button>
                <button type=""button"" class=""btn btn-secondary"" data-dismiss=""modal"">Close</button>
            </div>
        </div>
    </div>
</div>

");
            // Sortable.min.js has to load before vuedraggable, which expects Sortable to be
            // defined when it runs.
            DefineSection("Scripts", async() => {
            // ID builds a version-4-style UUID string that is used only to name the uploaded file.
            // Each x or y digit mixes a random value with the timestamp, then with page-load
            // microseconds once the timestamp is used up. A y digit keeps only its low two bits
            // and sets 0x8, so it is always 8 to b. For example, r = 13 gives (13 & 0x3 | 0x8) =
            // 9.
            WriteLiteral(@"
    <script src=""//cdn.jsdelivr.net/npm/sortablejs@1.8.4/Sortable.min.js""></script>
    <!-- CDNJS :: Vue.Draggable (https://cdnjs.com/) -->
    <script src=""//cdnjs.cloudflare.com/ajax/libs/Vue.Draggable/2.20.0/vuedraggable.umd.min.js""></script>
    <script>var ID = function () {
            var d = new Date().getTime();//Timestamp
            var d2 = (performance && performance.now && (performance.now() * 1000)) || 0;//Time in microseconds since page-load or 0 if unsupported
            return 'xxxxxxxx-xxxx-4xxx-yxxx-xxxxxxxxxxxx'.replace(/[xy]/g, function (c) {
                var r = Math.random() * 16;//random number between 0 and 16
                if (d > 0) {//Use timestamp until depleted
                    r = (d + r) % 16 | 0;
                    d = Math.floor(d / 16);
                } else {//Use microseconds since page-load if supported
                    r = (d2 + r) % 16 | 0;
                    d2 = Math.floor(d2 / 16);
                }
                return (c === 'x' ? r : (r & 0x3 |");
            // new_commitment doubles as the edit buffer: save_detail updates when it carries an id
            // and inserts otherwise.
            WriteLiteral(@" 0x8)).toString(16);
            });
        };
        var app = new Vue({
            el: ""#app"",
            data() {
                return {
                    data: [],
                    new_commitment: {},
                    avatar: null,
                    show_update_sort_button: false
                }
            },
            mounted() {
                ShowLoading(true);
                var vm = this;
                axios.get(""/api/commitment"").then(function (res) {
                    vm.data = res.data;
                    ShowLoading(false);
                }).catch(function (err) {
                    ShowLoading(false);
                    toastr.error('Sorry, your request could not be processed.');
                });
            },
            methods: {
                show_modal_add_detail() {
                    this.new_commitment = {};
                    this.avatar = null;
                    $('.modal-title').text('Add commitment');
                    $('#modal-add-detail').modal('show');
                },
                avatar_picked(event) {
                    var anyWindow = window.URL || window.webkitURL;
                    v");
            // Only the first chosen file is used. Clearing the input afterwards lets the same file
            // be picked again and still fire change. The upload name is always ID() + ".jpg",
            // whatever the file type.
            WriteLiteral(@"ar file = event.target.files[0];
                    this.avatar = {
                        data: file,
                        url: anyWindow.createObjectURL(file),
                        name: ID() + "".jpg""
                    };
                    event.target.value = '';
                },
");
            // The commitment. prefix is the form-field naming that ASP.NET Core binds to a
            // parameter called commitment. Each falsy value becomes '' because FormData would
            // otherwise send undefined as the text "undefined". The image part is added only when
            // a new file was picked.
            WriteLiteral(@"                save_detail() {
                    ShowLoading(true);
                    if (this.new_commitment.id != null) {
                        var vm = this;

                        var fd = new FormData();
                        if (this.avatar != null && this.avatar.data != null) {
                            fd.append(""image"", this.avatar.data, this.avatar.name);
                        }
                        fd.append(""commitment.Id"", this.new_commitment.id);
                        fd.append(""commitment.Description"", this.new_commitment.description || '');
                        fd.append(""commitment.Line1"", this.new_commitment.line1 || '');
                        fd.append(""commitment.Line2"", this.new_commitment.line2 || '');
                        fd.append(""commitment.Line3"", this.new_commitment.line3 || '');
                        fd.append(""commitment.HightLightLine"", this.new_commitment.hightLightLine || '');

                        axios.post(""/api/commitment/update"", fd, {
                            heade");
            // The row is found by id and patched field by field. Its image comes from
            // res.data.data, not from the picked file name.
            WriteLiteral(@"rs: {
                                'Content-Type': 'multipart/form-data'
                            }
                        }).then(function (res) {
                            if (res.status == 200) {
                                try {
                                    if (res.data.isSuccess) {
                                        var responseItem = res.data.data;
                                        var updatedItem = vm.data.filter(function (e) { return e.id == vm.new_commitment.id })[0];
                                        updatedItem.description = vm.new_commitment.description;
                                        updatedItem.line1 = vm.new_commitment.line1;
                                        updatedItem.line2 = vm.new_commitment.line2;
                                        updatedItem.line3 = vm.new_commitment.line3;
                                        updatedItem.hightLightLine = vm.new_commitment.hightLightLine;
                                        updatedItem.imag");
            // Any exception while applying a successful response, such as no matching row, shows
            // success and reloads the page to resynchronise the list.
            WriteLiteral(@"e = responseItem.image;

                                        $('#modal-add-detail').modal('hide');
                                        toastr.success('Data has been saved successfully.');
                                        ShowLoading(false);
                                    } else {
                                        ShowLoading(false);
                                        toastr.error(res.data.message);
                                    }
                                } catch (err) {
                                    toastr.success('Data has been saved successfully.');
                                    window.location.reload();
                                }
                            }
                        }).catch(function (err) {
                            ShowLoading(false);
                            toastr.error('Sorry, your request could not be processed.');
                        });
                    } else {
                        var vm = this;
       ");
            // An insert needs an image, so it stops here before any request is made and clears the
            // loading overlay.
            WriteLiteral(@"                 var fd = new FormData();
                        if (this.avatar == null || this.avatar.data == null) {
                            toastr.error('Sorry, Please select image.');
                            ShowLoading(false);
                            return;
                        }

                        fd.append(""image"", this.avatar.data, this.avatar.name);
                        fd.append(""commitment.Description"", this.new_commitment.description || '');
                        fd.append(""commitment.Line1"", this.new_commitment.line1 || '');
                        fd.append(""commitment.Line2"", this.new_commitment.line2 || '');
                        fd.append(""commitment.Line3"", this.new_commitment.line3 || '');
                        fd.append(""commitment.HightLightLine"", this.new_commitment.hightLightLine || '');

                        axios.post(""/api/commitment"", fd, {
                            headers: {
                                'Content-Type': 'multipart/form-data'
                            }");
            // After an insert, the server's id and image are copied in. A deep copy is then added
            // at the top, so later changes to new_commitment do not touch the row.
            WriteLiteral(@"
                        }).then(function (res) {
                            if (res.status == 200) {
                                try {
                                    if (res.data.isSuccess == true) {
                                        var insertedCommitment = res.data.data;
                                        console.log(""ket qua khi them moi"", insertedCommitment);
                                        vm.new_commitment.id = insertedCommitment.id;
                                        vm.new_commitment.image = insertedCommitment.image;
                                        vm.data.unshift(JSON.parse(JSON.stringify(vm.new_commitment)));
                                        $('#modal-add-detail').modal('hide');
                                        ShowLoading(false);
                                        toastr.success('Data has been saved successfully.');
                                    } else {
                                        ShowLoading(false);
                  ");
            // A 401 gets its own message; other failures get the general one.
            WriteLiteral(@"                      toastr.error(res.data.message);
                                    }
                                } catch (err) {
                                    toastr.success('Data has been saved successfully.');
                                    window.location.reload();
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
                    this.new_commitment = JSON.parse(JSON.stringify(detail)");
            // avatar.data is null, so saving an edit without picking a new file sends no image
            // part.
            WriteLiteral(@");
                    this.avatar = {
                        data: null,
                        url: ""/images/commitment/"" + this.new_commitment.image
                    };
                    $('.modal-title').text('Edit commitment');
                    $('#modal-add-detail').modal('show');
                },
                delete_detail(id) {
                    if (confirm(""are you sure to delete this detail?"")) {
                        ShowLoading(true);
                        var vm = this;
                        axios.post(""/api/commitment/"" + id).then(function (res) {
                            try {
                                if (res.status == 200) {
                                    var item = vm.data.filter(function (e) { return e.id == id })[0];
                                    vm.data.splice(vm.data.indexOf(item), 1);
                                    ShowLoading(false);
                                    toastr.success('Data has been saved successfully.');
                 ");
            WriteLiteral(@"               }
                            } catch (err) {
                                toastr.success('Data has been saved successfully.');
                                window.location.reload();
                            }
                        }).catch(function (err) {
                            ShowLoading(false);
                            toastr.error('Sorry, your request could not be processed.')
                        });
                    }
                },
                update_sort() {
                    ShowLoading(true);
                    var data = [];
                    for (var i = 0; i < this.data.length; i++) {
                        data.push({
                            index: (i + 1),
                            id: this.data[i].id
                        });
                    }
                    axios.post(""/api/commitment/sort"", data).then(function (res) {
                        ShowLoading(false);
                        if (res.status == 200) {
          ");
            // Positions are 1-based and follow the current array order. For example, rows with ids
            // 4 and 2 give [{index:1,id:4},{index:2,id:2}].
            WriteLiteral(@"                  if (res.data.isSuccess) {
                                toastr.success('Data has been saved successfully.');
                            } else {
                                toastr.error(res.data.message);
                            }
                        }
                    }).catch(function (error) {
                        ShowLoading(false);
                        toastr.error('Sorry, your request could not be processed.');
                    });
                }
            }
        });</script>
");
            }
            );
        }
        #pragma warning restore 1998
        /// <summary>
        /// RazorInject properties are set by the view activator before ExecuteAsync runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1998
